// Stand-in for the game engine (UnityEngine): the host's frame loop, scene registry, lifecycle, messages and cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal interface IEngineTicked { void EngineTick(float scaledDelta, float unscaledDelta); }

	internal class Invocation { public MonoBehaviour target; public string method; public float due, rate; }

	public static class EngineHost
	{
		public static List<string> Log = new List<string>();
		public static event Action OnReset;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		internal static readonly List<Action> nextFrame = new List<Action>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		const float Eps = 1e-4f;

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void RegisterPrefab(string path, Object prefab) { prefabs[path] = prefab; }
		internal static Object LoadPrefab(string path) { Object o; return prefabs.TryGetValue(path, out o) && o ? o : null; }

		public static GameObject CreatePrefab(string name)
		{
			GameObject g = new GameObject(name);
			g.prefabRoot = true;
			return g;
		}

		public static void Step(float deltaTime)
		{
			Time.Advance(deltaTime);
			RunInvokes();
			RunNextFrame();
			List<Component> live = LiveComponents();
			foreach (Component c in live) if (c.running && !c.started && !c.destroyed) { c.started = true; Call(c, "Start"); }
			// The engine's frame: FixedUpdate, the physics step, Update, animation, LateUpdate, then the rest.
			CallAll(live, "FixedUpdate");
			// FixedUpdate and this physics tick run exactly once per Step with the frame's delta
			// time. Unity instead runs them zero, one or several times per frame at its fixed
			// timestep.
			Tick(deltaTime, c => c is Rigidbody);
			CallAll(live, "Update");
			Tick(deltaTime, c => c is Animation);
			CallAll(live, "LateUpdate");
			Tick(deltaTime, c => !(c is Rigidbody || c is Animation));
			for (int round = 0; round < 100; round++)
			{
				List<KeyValuePair<Object, float>> due = pendingDestroys.FindAll(d => d.Value <= Time.time + Eps);
				if (due.Count == 0) break;
				pendingDestroys.RemoveAll(d => d.Value <= Time.time + Eps);
				foreach (KeyValuePair<Object, float> d in due) DestroyNow(d.Key);
			}
		}

		static void CallAll(List<Component> live, string method)
		{
			foreach (Component c in live) if (c.running && c.started && !c.destroyed) Call(c, method);
		}

		static void Tick(float deltaTime, Func<Component, bool> phase)
		{
			foreach (Component c in LiveComponents())
			{
				IEngineTicked t = c as IEngineTicked;
				if (t == null || !phase(c) || !c.running || c.destroyed) continue;
				try { t.EngineTick(Time.deltaTime, deltaTime); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}

		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) DestroyNow(g);
			foreach (GameObject g in objects)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			objects.Clear();
			invokes.Clear();
			pendingDestroys.Clear();
			nextFrame.Clear();
			scenes.Clear();
			prefabs.Clear();
			Log.Clear();
			Time.ResetState();
			Application.ResetState();
			Input.ResetState();
			Screen.ResetState();
			Social.ResetState();
			PlayerPrefs.DeleteAll();
			if (OnReset != null) OnReset();
		}

		/// <summary>
		/// The old level's root objects are destroyed and the registered build action runs at once,
		/// inside the caller. In Unity, a LoadLevel call does not take effect until a later frame.
		/// </summary>
		internal static void LoadLevel(string name)
		{
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.transform.parent == null && !g.prefabRoot && !g.dontDestroyOnLoad) DestroyNow(g);
			Application.loadedLevelName = name;
			Action build;
			if (scenes.TryGetValue(name, out build)) build();
		}

		static List<Component> LiveComponents()
		{
			List<Component> list = new List<Component>();
			foreach (GameObject g in objects.ToArray()) if (g.IsLive) list.AddRange(g.components);
			return list;
		}

		// Lifecycle: Awake once when first live, then OnEnable/OnDisable as (live && enabled) changes.
		internal static void Refresh(Component c)
		{
			if (c.destroyed || c.dying || c is Transform) return;
			if (!c.awoken && c.go.IsLive)
			{
				c.awoken = true;
				Call(c, "Awake");
				if (c.destroyed || c.dying) return;
			}
			bool on = c.awoken && c.go.IsLive && c.EnabledFlag;
			if (on == c.running) return;
			c.running = on;
			Call(c, on ? "OnEnable" : "OnDisable");
		}

		internal static void RefreshTree(GameObject g)
		{
			if (g.destroyed || g.dying) return;
			foreach (Component c in g.components.ToArray()) Refresh(c);
			foreach (Transform t in g.transform.Children()) RefreshTree(t.gameObject);
		}

		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		// [0] = parameterless, [1] = one parameter; most-derived declaration, any access level.
		static MethodInfo[] FindMethods(Type type, string name)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!methodCache.TryGetValue(type, out byName)) methodCache[type] = byName = new Dictionary<string, MethodInfo[]>();
			MethodInfo[] found;
			if (byName.TryGetValue(name, out found)) return found;
			found = new MethodInfo[2];
			for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					int n = m.GetParameters().Length;
					if (m.Name == name && n < 2 && found[n] == null && !m.ContainsGenericParameters) found[n] = m;
				}
			return byName[name] = found;
		}

		static bool IsEngineBase(Type t)
		{
			return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour);
		}

		static void Invoke(MethodInfo m, object target, object[] args)
		{
			try { m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
		}

		internal static bool Call(Component c, string method)
		{
			MethodInfo m = FindMethods(c.GetType(), method)[0];
			if (m != null) Invoke(m, c, null);
			return m != null;
		}

		// Sends a message to every MonoBehaviour of g (disabled ones included); returns how many received it.
		internal static int Deliver(GameObject g, string method, object value)
		{
			int n = 0;
			foreach (Component c in g.components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				MethodInfo[] ms = FindMethods(c.GetType(), method);
				MethodInfo m1 = ms[1];
				bool fits = m1 != null && (value == null ? !m1.GetParameters()[0].ParameterType.IsValueType : m1.GetParameters()[0].ParameterType.IsInstanceOfType(value));
				if (value != null && fits) Invoke(m1, c, new[] { value });
				else if (ms[0] != null) Invoke(ms[0], c, null);
				else if (fits) Invoke(m1, c, new object[] { null });
				else continue;
				n++;
			}
			return n;
		}

		internal static void CheckReceived(string kind, string method, int receivers, SendMessageOptions options)
		{
			if (receivers == 0 && options == SendMessageOptions.RequireReceiver) Debug.LogError(kind + " " + method + " has no receiver!");
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float delay, float rate)
		{
			invokes.Add(new Invocation { target = target, method = method, due = Time.time + delay, rate = rate });
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.FindAll(i => i.due <= Time.time + Eps).OrderBy(i => i.due))
			{
				if (!invokes.Contains(i)) continue;
				if (i.target.destroyed) { invokes.Remove(i); continue; }
				if (i.rate > 0) i.due += i.rate; else invokes.Remove(i);
				if (!Call(i.target, i.method)) Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
			}
		}

		// Runs what was queued for this frame (a remote service's answers); what these queue waits for the next one.
		static void RunNextFrame()
		{
			Action[] due = nextFrame.ToArray();
			nextFrame.Clear();
			foreach (Action a in due)
			{
				try { a(); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}

		internal static void DestroyNow(Object o)
		{
			if ((object)o == null || o.destroyed || o.dying) return;
			GameObject g = o as GameObject;
			Component comp = o as Component;
			if (comp is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
			if (g == null && comp == null) { o.destroyed = true; return; }
			List<GameObject> tree = new List<GameObject>();
			if (g != null) CollectTree(g, tree);
			List<Component> comps = new List<Component>();
			if (g != null) foreach (GameObject x in tree) { x.dying = true; comps.AddRange(x.components); }
			else comps.Add(comp);
			foreach (Component c in comps) c.dying = true;
			foreach (Component c in comps) if (c.running) { c.running = false; Call(c, "OnDisable"); }
			foreach (Component c in comps)
			{
				if (c.awoken) Call(c, "OnDestroy");
				c.destroyed = true;
			}
			if (g == null) { comp.go.components.RemoveAll(x => ReferenceEquals(x, comp)); return; }
			foreach (GameObject x in tree) x.destroyed = true;
			g.transform.Detach();
			objects.RemoveAll(x => x.destroyed);
		}

		static void CollectTree(GameObject g, List<GameObject> tree)
		{
			tree.Add(g);
			foreach (Transform t in g.transform.Children()) CollectTree(t.gameObject, tree);
		}

		// Instantiate: copies a GameObject tree (or a component's tree) with field values; references inside the tree are remapped.
		internal static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (src == null)
			{
				Object copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(src, null, map);
			root.name = src.name + "(Clone)";
			foreach (KeyValuePair<object, object> kv in new List<KeyValuePair<object, object>>(map))
				if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, kv.Key.GetType(), map);
			root.transform.localPosition = placed ? position : src.transform.position;
			root.transform.localRotation = placed ? rotation : src.transform.rotation;
			root.prefabRoot = false;
			RefreshTree(root);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, GameObject parent, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(src.name);
			if (parent == null) g.prefabRoot = true; else g.transform.SetParent(parent.transform, false);
			g.tag = src.tag;
			g.layer = src.layer;
			g.hideFlags = src.hideFlags;
			if (!src.activeSelf) g.SetActive(false);
			g.transform.CopyLocal(src.transform);
			map[src] = g;
			map[src.transform] = g.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.go = g;
				copy.hideFlags = c.hideFlags;
				g.components.Add(copy);
				if (c is Behaviour) ((Behaviour)copy).enabled = ((Behaviour)c).enabled;
				map[c] = copy;
			}
			foreach (Transform t in src.transform.Children()) CopyTree(t.gameObject, g, map);
			return g;
		}

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map)
		{
			for (Type t = type; !IsEngineBase(t); t = t.BaseType)
			{
				FieldInfo[] fields;
				// Private fields are copied as well as public ones, whether or not they are marked
				// for serialization; only NonSerialized and delegate fields are left out. Unity's
				// Instantiate copies only serialized fields.
				if (!fieldCache.TryGetValue(t, out fields))
					fieldCache[t] = fields = Array.FindAll(t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic),
						f => !f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType));
				foreach (FieldInfo f in fields)
				{
					object v;
					if (TryCopy(f.GetValue(src), map, out v)) f.SetValue(dst, v);
				}
			}
		}

		// Copies what the engine serializes: Objects (remapped into the copy), values, strings, arrays, lists, [Serializable] classes.
		static bool TryCopy(object v, Dictionary<object, object> map, out object result)
		{
			result = v;
			if (v == null || v is string || v.GetType().IsValueType) return true;
			object mapped;
			if (map.TryGetValue(v, out mapped)) { result = mapped; return true; }
			if (v is Object) return true;
			Type type = v.GetType();
			if (v is Array)
			{
				Array a = (Array)((Array)v).Clone();
				for (int i = 0; i < a.Length; i++) { object e; if (TryCopy(a.GetValue(i), map, out e)) a.SetValue(e, i); }
				result = a;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)v) { object e; TryCopy(item, map, out e); list.Add(e); }
				result = list;
				return true;
			}
			if (type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly)
			{
				// Recording the copy in the map means two fields that shared one instance of a
				// Serializable class also share one copy. Unity's default serialization writes
				// such objects inline, so each field gets its own copy.
				result = map[v] = RuntimeHelpers.GetUninitializedObject(type);
				CopyFields(v, result, type, map);
				return true;
			}
			return false;
		}
	}
}
