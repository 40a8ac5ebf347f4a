// Stand-in for Unity's UnityEngine.Object: names, the destroyed-is-null test, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }
		internal virtual bool IsGone { get { return destroyed; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.IsGone; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : IsNull(this) && o == null; }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Returns the name alone, where Unity adds the type in brackets after it.
		/// </summary>
		public override string ToString() { return name; }

		public static Object Instantiate(Object original)
		{
			Component c = original as Component;
			GameObject source = c != null ? c.gameObject : (GameObject)original;
			Transform t = source.transform;
			return Instantiate(original, t.position, t.rotation);
		}

		// Copies the whole tree; references inside it point at the copies, the copy's root is in the scene.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Component c = original as Component;
			GameObject source = c != null ? c.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component)
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return c != null ? map[c] : copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name, parent);
			copy.tag = source.tag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component comp in source.components)
				if (!(comp is Transform) && !comp.destroyed)
					map[comp] = copy.Attach((Component)Activator.CreateInstance(comp.GetType(), true));
			foreach (Transform child in source.transform.children)
				if (!child.gameObject.destroyed)
					CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		// The game's scripts copy what Unity serializes (public fields); the stand-ins copy all their state.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			bool standIn = from.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Unlike Unity, a public field marked NonSerialized is copied and a private
					// field marked SerializeField is not. A field holding a serializable custom
					// class keeps the new instance's initial value instead of being deep-copied.
					if (f.IsInitOnly || !(standIn || (f.IsPublic && Serialized(f.FieldType))))
						continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map, standIn));
				}
		}

		static bool Serialized(Type t)
		{
			if (t.IsArray)
				return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serialized(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return Serialized(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsValueType && t.Assembly == typeof(Object).Assembly);
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, bool own)
		{
			Object o = v as Object;
			if (!ReferenceEquals(o, null))
				return map.TryGetValue(o, out Object copy) ? copy : own && o is Material ? new Material((Material)o) : o;
			if (v is Array a && !(v is string))
			{
				Array n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++)
					n.SetValue(CopyValue(a.GetValue(i), map, own), i);
				return n;
			}
			if (v is IList list && v.GetType().IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in list)
					n.Add(CopyValue(e, map, own));
				return n;
			}
			return v;
		}

		public static void Destroy(Object obj) { Engine.Destroy(obj); }
		public static void DestroyObject(Object obj) { Engine.Destroy(obj); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
		/// <summary>
		/// allowDestroyingAssets is ignored, while Unity refuses to destroy an asset unless it is
		/// true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { Engine.DestroyNow(obj); }
	}
}
