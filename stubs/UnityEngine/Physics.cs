// Stand-in for the game engine (UnityEngine): rigidbodies moved by their velocity each frame, colliders, ignored pairs.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	public static class Physics
	{
		static Physics() { EngineHost.OnReset += ResetState; }
		static readonly List<KeyValuePair<Collider, Collider>> _ignored = new List<KeyValuePair<Collider, Collider>>();
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		public static void IgnoreCollision(Collider a, Collider b) { IgnoreCollision(a, b, true); }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore)
		{
			int i = Find(a, b);
			if (ignore && i < 0) _ignored.Add(new KeyValuePair<Collider, Collider>(a, b));
			else if (!ignore && i >= 0) _ignored.RemoveAt(i);
		}

		public static bool GetIgnoreCollision(Collider a, Collider b) { return Find(a, b) >= 0; }

		static int Find(Collider a, Collider b)
		{
			for (int i = 0; i < _ignored.Count; i++)
			{
				Collider p = _ignored[i].Key, q = _ignored[i].Value;
				if ((ReferenceEquals(p, a) && ReferenceEquals(q, b)) || (ReferenceEquals(p, b) && ReferenceEquals(q, a))) return i;
			}
			return -1;
		}

		internal static void ResetState()
		{
			_ignored.Clear();
			gravity = new Vector3(0, -9.81f, 0);
		}
	}

	public class Rigidbody : Component, IEngineTicked
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool useGravity = true;
		public bool isKinematic;
		public float mass = 1f;
		public float drag;
		Vector3 _acceleration;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		// Force and Acceleration act over the next physics step; Impulse and VelocityChange act at once.
		public void AddForce(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: _acceleration += force / mass; break;
				case ForceMode.Acceleration: _acceleration += force; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				case ForceMode.VelocityChange: velocity += force; break;
			}
		}

		/// <summary>
		/// Only velocity, gravity, drag and spin act here. No collider is ever tested, so bodies
		/// pass through each other and IgnoreCollision only records pairs, whereas the engine
		/// resolves contacts.
		/// </summary>
		void IEngineTicked.EngineTick(float scaledDelta, float unscaledDelta)
		{
			Vector3 acc = _acceleration;
			_acceleration = Vector3.zero;
			if (isKinematic || scaledDelta <= 0f) return;
			if (useGravity) acc += Physics.gravity;
			velocity += acc * scaledDelta;
			velocity *= Mathf.Clamp01(1f - drag * scaledDelta);
			transform.position += velocity * scaledDelta;
			float w = angularVelocity.magnitude;
			if (w > 0f) transform.rotation = Quaternion.AngleAxis(w * scaledDelta * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public virtual Bounds bounds { get { return new Bounds(transform.position, LossyScale()); } }

		protected Vector3 LossyScale()
		{
			Vector3 s = transform.lossyScale;
			return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
		}

		protected Bounds WorldBounds(Vector3 center, Vector3 size)
		{
			return new Bounds(transform.localToWorldMatrix.MultiplyPoint3x4(center), Vector3.Scale(size, LossyScale()));
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = LossyScale();
				float r = radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z));
				return new Bounds(transform.localToWorldMatrix.MultiplyPoint3x4(center), new Vector3(r, r, r) * 2f);
			}
		}
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
		public Vector3 center;
		public override Bounds bounds
		{
			// The capsule is always treated as upright along local y. The engine's capsule has a
			// direction that can be x, y or z.
			get { return WorldBounds(center, new Vector3(radius * 2f, Mathf.Max(height, radius * 2f), radius * 2f)); }
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;
		public override Bounds bounds { get { return WorldBounds(center, size); } }
	}

	/// <summary>
	/// Bounds come from the base class (position and scale), not from sharedMesh, unlike the
	/// engine.
	/// </summary>
	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		public bool convex;
	}
}
