// Stand-in for Unity's GameObject and Component: the object tree, components, tags and messages by name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; private set; }

		public GameObject(string name) : this(name, null) { }
		internal GameObject(string name, Transform parent)
		{
			this.name = name;
			transform = (Transform)Attach(new Transform());
			if (parent != null)
				transform.Adopt(parent);
			else
				Engine.Roots.Add(this);
		}

		internal Component Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type t) { return Attach((Component)Activator.CreateInstance(t, true)); }

		// A path's first name may be any object's, as in Unity (only "/A/B" starts at a top object); the rest is below it.
		public static GameObject Find(string path)
		{
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			// When no object has the first name, this stub creates one; Unity returns null
			// instead.
			GameObject found = Engine.Scene().Find(go => go.name == first) ?? new GameObject(first);
			return slash < 0 ? found : found.transform.FindChild(path.Substring(slash + 1)).gameObject;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public bool CompareTag(string t) { return tag == t; }

		// A stand-in's component (renderer, text mesh, sound...) is a blank placeholder when the object has none.
		static bool IsStandIn(Type t)
		{
			return t.Assembly == typeof(Object).Assembly && !t.IsAbstract && t != typeof(MonoBehaviour)
				&& t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform);
		}

		internal T Own<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					return c as T;
			return null;
		}

		public T GetComponent<T>() where T : class
		{
			T c = Own<T>();
			// This stub attaches a blank component of any engine type the object lacks, a
			// MeshRenderer for Renderer; Unity's GetComponent returns null.
			if (c == null && IsStandIn(typeof(T)))
				c = Attach((Component)Activator.CreateInstance(typeof(T) == typeof(Renderer) ? typeof(MeshRenderer) : typeof(T), true)) as T;
			return c;
		}

		public T GetComponentInChildren<T>() where T : class
		{
			return FindInChildren<T>() ?? GetComponent<T>();
		}

		internal T FindInChildren<T>() where T : class
		{
			T c = Own<T>();
			for (int i = 0; c == null && i < transform.children.Count; i++)
				c = transform.children[i].gameObject.FindInChildren<T>();
			return c;
		}

		public T[] GetComponentsInChildren<T>() where T : class
		{
			var list = new List<T>();
			foreach (GameObject go in Engine.Tree(this))
				foreach (Component c in go.components)
					if (c is T && !c.destroyed)
						list.Add(c as T);
			return list.ToArray();
		}

		public void SendMessage(string method) { Engine.Send(this, method, Engine.NoArg); }
		public void SendMessage(string method, object value) { Engine.Send(this, method, value); }
		public void BroadcastMessage(string method) { BroadcastMessage(method, Engine.NoArg); }
		public void BroadcastMessage(string method, object value) { Engine.Broadcast(this, method, value); }
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public Renderer renderer { get { return owner.renderer; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		internal override bool IsGone { get { return destroyed || (owner != null && owner.destroyed); } }

		public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return owner.GetComponentsInChildren<T>(); }
		public void BroadcastMessage(string method) { owner.BroadcastMessage(method); }
		public void BroadcastMessage(string method, object value) { owner.BroadcastMessage(method, value); }
		public void SendMessageUpwards(string method) { Engine.SendUpwards(owner, method); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public MonoBehaviour() { }
		public static void print(object message) { Debug.Log(message); }
	}
}
