// Stand-in for the game engine (UnityEngine): Component, Behaviour and MonoBehaviour.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started, running;
		internal virtual bool EnabledFlag { get { return true; } }

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		/// <summary>
		/// This stub only compares the strings, while Unity also reports an error when the tag is
		/// not defined in the project.
		/// </summary>
		public bool CompareTag(string tag) { return go.tag == tag; }

		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Collider collider { get { return go.collider; } }
		public Animation animation { get { return go.animation; } }
		public AudioSource audio { get { return go.audio; } }
		public Renderer renderer { get { return go.renderer; } }
		public Camera camera { get { return go.camera; } }
		public ParticleSystem particleSystem { get { return go.particleSystem; } }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { go.BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.BroadcastMessage(methodName, parameter, options); }
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessageUpwards(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		internal override bool EnabledFlag { get { return _enabled; } }
		public bool enabled
		{
			get { return _enabled; }
			set { if (_enabled == value) return; _enabled = value; if (go != null) EngineHost.Refresh(this); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public bool useGUILayout = true;

		public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time, 0f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineHost.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { EngineHost.invokes.RemoveAll(i => ReferenceEquals(i.target, this)); }
		public void CancelInvoke(string methodName) { EngineHost.invokes.RemoveAll(i => ReferenceEquals(i.target, this) && i.method == methodName); }
		public bool IsInvoking() { return EngineHost.invokes.Exists(i => ReferenceEquals(i.target, this)); }
		public bool IsInvoking(string methodName) { return EngineHost.invokes.Exists(i => ReferenceEquals(i.target, this) && i.method == methodName); }

		public static void print(object message) { Debug.Log(message); }
	}
}
