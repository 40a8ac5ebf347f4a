// Not a Unity type: the engine's part that the host drives (the scene's objects, a frame, input, scene loading, destroys, messages).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> Roots = new List<GameObject>();
		internal static readonly string[] SceneNames = { "GUI_1" };
		public static string SceneName;
		internal static string PendingScene;
		public static Action<string> BuildScene = name => { };
		public static readonly List<string> Errors = new List<string>();
		internal static readonly object NoArg = new object();
		static readonly List<Object> doomed = new List<Object>();

		internal static IEnumerable<GameObject> Tree(GameObject top)
		{
			var stack = new Stack<GameObject>();
			stack.Push(top);
			while (stack.Count > 0)
			{
				GameObject go = stack.Pop();
				if (go.destroyed)
					continue;
				yield return go;
				for (int i = go.transform.children.Count - 1; i >= 0; i--)
					stack.Push(go.transform.children[i].gameObject);
			}
		}

		public static List<GameObject> Scene()
		{
			var all = new List<GameObject>();
			foreach (GameObject root in Roots.ToArray())
				all.AddRange(Tree(root));
			return all;
		}

		// A prefab: an object tree kept out of the scene, only copied by Instantiate.
		public static GameObject Prefab(string name)
		{
			var go = new GameObject(name);
			Roots.Remove(go);
			return go;
		}

		public static void LoadScene(string name)
		{
			foreach (GameObject root in Roots.ToArray())
				DestroyNow(root);
			Roots.Clear();
			PendingScene = null;
			SceneName = name;
			BuildScene(name);
		}

		public static void SetMouse(Vector3 screen, bool down, bool up)
		{
			Input.position = screen;
			Input.down = down;
			Input.up = up;
		}

		// One frame: Start for new scripts, Update, OnGUI, then destroys and a requested scene load.
		public static void Frame()
		{
			var scripts = new List<MonoBehaviour>();
			foreach (GameObject go in Scene())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour)
						scripts.Add((MonoBehaviour)c);
			foreach (MonoBehaviour s in scripts)
				if (!s.started && s && s.enabled)
				{
					s.started = true;
					Call(s, "Start");
				}
			foreach (MonoBehaviour s in scripts)
				if (s.started && s && s.enabled)
					Call(s, "Update");
			// OnGUI runs once a frame here, where Unity calls it at least twice, for layout and
			// repaint.
			foreach (MonoBehaviour s in scripts)
				if (s.started && s && s.enabled)
					Call(s, "OnGUI");
			foreach (Object o in doomed.ToArray())
				DestroyNow(o);
			doomed.Clear();
			Input.down = Input.up = false;
			// Time moves by a fixed deltaTime each frame, where Unity measures real elapsed time.
			Time.time += Time.deltaTime;
			if (PendingScene != null)
				LoadScene(PendingScene);
		}

		internal static void Destroy(Object o)
		{
			if (o)
				doomed.Add(o);
		}

		internal static void DestroyNow(Object o)
		{
			if (!o)
				return;
			GameObject go = o as GameObject;
			if (go == null)
			{
				Component c = (Component)o;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			var tree = new List<GameObject>(Tree(go));
			foreach (GameObject g in tree)
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour)
						Call(c, "OnDestroy");
			foreach (GameObject g in tree)
			{
				g.destroyed = true;
				foreach (Component c in g.components)
					c.destroyed = true;
			}
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
			Roots.Remove(go);
		}

		static MethodInfo Find(Type t, string method, int args)
		{
			for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == method && m.GetParameters().Length == args)
						return m;
			return null;
		}

		static bool Call(Component c, string method) { return Invoke(c, method, NoArg); }

		// Unity calls the method by name with the argument, or without one when the method takes none.
		static bool Invoke(Component c, string method, object value)
		{
			MethodInfo m = value != NoArg ? Find(c.GetType(), method, 1) : null;
			object[] args = m != null ? new[] { value } : null;
			m = m ?? Find(c.GetType(), method, 0);
			if (m == null)
				return false;
			try
			{
				m.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Error(c.GetType().Name + "." + method + ": " + e.InnerException);
			}
			return true;
		}

		static bool SendTo(GameObject go, string method, object value)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed)
					received |= Invoke(c, method, value);
			return received;
		}

		// Like Unity, an error is a line on the console and the frame goes on.
		static void Error(string error)
		{
			Errors.Add(error);
			Console.Error.WriteLine(error);
		}

		static void NoReceiver(GameObject go, string method)
		{
			Error("SendMessage " + method + " has no receiver (" + go.name + ")");
		}

		internal static void Send(GameObject go, string method, object value)
		{
			if (!SendTo(go, method, value))
				NoReceiver(go, method);
		}

		internal static void Broadcast(GameObject go, string method, object value)
		{
			bool received = false;
			foreach (GameObject g in new List<GameObject>(Tree(go)))
				received |= SendTo(g, method, value);
			if (!received)
				NoReceiver(go, method);
		}

		internal static void SendUpwards(GameObject go, string method)
		{
			bool received = false;
			for (Transform t = go.transform; t != null; t = t.parent)
				received |= SendTo(t.gameObject, method, NoArg);
			if (!received)
				NoReceiver(go, method);
		}
	}
}
