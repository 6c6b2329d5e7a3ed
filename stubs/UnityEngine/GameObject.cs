// Stand-in for the game engine (UnityEngine): GameObject, its components, tags, activation and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefabRoot, dontDestroyOnLoad;
		bool active = true;
		readonly Transform _transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			_transform = new Transform();
			_transform.go = this;
			this.components.Add(_transform);
			EngineHost.objects.Add(this);
			foreach (Type t in components) AddComponent(t);
		}

		public string tag = "Untagged";
		public int layer;
		/// <summary>
		/// Any string is compared as given, and the tag searches below behave the same way. In
		/// Unity, asking for a tag that is not defined in the project is an error.
		/// </summary>
		public bool CompareTag(string tag) { return this.tag == tag; }

		public Transform transform { get { return _transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
		}
		internal bool IsLive
		{
			get { return !destroyed && activeInHierarchy && !_transform.root.gameObject.prefabRoot; }
		}
		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			EngineHost.RefreshTree(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return _transform;
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type need in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (need != null && !need.IsAbstract && GetComponent(need) == null) AddComponent(need);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			EngineHost.Refresh(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components) if (c is T) list.Add((T)(object)c);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(GameObject g, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !g.activeInHierarchy) return;
			foreach (Component c in g.components) if (c is T) list.Add((T)(object)c);
			for (int i = 0; i < g._transform.childCount; i++) Collect(g._transform.GetChild(i).gameObject, includeInactive, list);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject g in EngineHost.objects) if (g.IsLive && g.tag == tag) list.Add(g);
			return list.ToArray();
		}
		/// <summary>
		/// Only the exact name of a live object is matched. Unity's Find also accepts a path with
		/// slashes through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject g in EngineHost.objects) if (g.IsLive && g.name == name) return g;
			return null;
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			int n = activeInHierarchy ? EngineHost.Deliver(this, methodName, value) : 0;
			EngineHost.CheckReceived("SendMessage", methodName, n, options);
		}
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			EngineHost.CheckReceived("BroadcastMessage", methodName, Broadcast(this, methodName, parameter), options);
		}
		static int Broadcast(GameObject g, string methodName, object value)
		{
			if (g.destroyed || !g.activeInHierarchy) return 0;
			int n = EngineHost.Deliver(g, methodName, value);
			foreach (Transform child in g._transform.Children()) n += Broadcast(child.gameObject, methodName, value);
			return n;
		}
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			int n = 0;
			for (Transform t = _transform; t != null && activeInHierarchy; t = t.parent) n += EngineHost.Deliver(t.gameObject, methodName, value);
			EngineHost.CheckReceived("SendMessageUpwards", methodName, n, options);
		}
	}
}
