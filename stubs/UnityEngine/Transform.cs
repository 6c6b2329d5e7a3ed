// Stand-in for the game engine (UnityEngine): Transform, the position/rotation/scale hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Vector3 lp, ls = Vector3.one;
		Quaternion lr = Quaternion.identity;
		Transform p;
		readonly List<Transform> kids = new List<Transform>();

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return p == null ? lp : p.TransformPoint(lp); }
			set { lp = p == null ? value : p.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return p == null ? lr : p.rotation * lr; }
			set { lr = p == null ? value : Inverse(p.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale
		{
			get { Vector3 s = ls; for (Transform t = p; t != null; t = t.p) s = Vector3.Scale(s, t.ls); return s; }
		}
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Matrix4x4 localToWorldMatrix
		{
			get { Matrix4x4 m = Matrix4x4.TRS(lp, lr, ls); return p == null ? m : p.localToWorldMatrix * m; }
		}
		public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

		public Vector3 TransformPoint(Vector3 v)
		{
			v = lr * Vector3.Scale(ls, v) + lp;
			return p == null ? v : p.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 v)
		{
			if (p != null) v = p.InverseTransformPoint(v);
			return Vector3.Scale(Inverse(lr) * (v - lp), Recip(ls));
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public void Translate(Vector3 translation) { position += TransformDirection(translation); }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 eulerAngles) { lr = lr * Quaternion.Euler(eulerAngles); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 axis, float angle) { lr = lr * Quaternion.AngleAxis(angle, axis); }

		static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
		static Vector3 Recip(Vector3 s) { return new Vector3(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z); }

		public Transform parent { get { return p; } set { SetParent(value, true); } }
		public void SetParent(Transform parent) { SetParent(parent, true); }
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (ReferenceEquals(parent, p)) return;
			for (Transform t = parent; t != null; t = t.p) if (ReferenceEquals(t, this)) return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (p != null) p.kids.RemoveAll(k => ReferenceEquals(k, this));
			p = parent;
			if (p != null) p.kids.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				ls = p == null ? scale : Vector3.Scale(scale, Recip(p.lossyScale));
			}
			EngineHost.RefreshTree(gameObject);
		}
		internal void CopyLocal(Transform src) { lp = src.lp; lr = src.lr; ls = src.ls; }
		internal void Detach() { if (p != null) p.kids.RemoveAll(k => ReferenceEquals(k, this)); p = null; }

		public Transform root { get { Transform t = this; while (t.p != null) t = t.p; return t; } }
		public int childCount { get { return kids.Count; } }
		public Transform GetChild(int index) { return kids[index]; }
		internal Transform[] Children() { return kids.ToArray(); }
		public IEnumerator GetEnumerator() { return Children().GetEnumerator(); }
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform k in t.kids) if (k.name == part) { next = k; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
	}
}
