// Stand-in for the game engine (UnityEngine): Object, with the engine's null semantics, Instantiate and Destroy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal bool destroyed, dying;
		readonly int id = ++nextId;
		string _name;

		public virtual string name { get { return _name; } set { _name = value; } }
		public HideFlags hideFlags { get; set; }
		public int GetInstanceID() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o)
		{
			Object x = o as Object;
			return (o == null || (object)x != null) && this == x;
		}
		public override int GetHashCode() { return id; }

		internal Object ShallowCopy()
		{
			Object o = (Object)MemberwiseClone();
			o.destroyed = o.dying = false;
			return o;
		}

		public static Object Instantiate(Object original) { return EngineHost.Clone(original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return EngineHost.Clone(original, true, position, rotation); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) EngineHost.pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
		public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }
		/// <summary>
		/// allowDestroyingAssets is ignored and the object is removed at once. The engine refuses
		/// to destroy an asset unless that flag is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false) { EngineHost.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject g in EngineHost.objects.ToArray())
			{
				if (g.destroyed || !g.IsLive) continue;
				if (type.IsInstanceOfType(g)) found.Add(g);
				foreach (Component c in g.components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}
		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
	}
}
