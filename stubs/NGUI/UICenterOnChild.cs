// Stand-in for the NGUI plug-in: UICenterOnChild and the game's circular variant UICenterOnChildCircle, which centre one child of a grid.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour {
	GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	void OnEnable() { Recenter(); }

	void Start() { if (mCenteredObject == null) Recenter(); }

	// Centres on the active child nearest to the middle of the view (the grid's parent origin).
	public void Recenter() {
		Transform t = transform;
		Vector3 middle = t.parent != null ? t.parent.position : Vector3.zero;
		Transform best = null;
		float bestDist = float.MaxValue;
		for (int i = 0; i < t.childCount; i++) {
			Transform child = t.GetChild(i);
			if (!child.gameObject.activeSelf) continue;
			float d = (child.position - middle).sqrMagnitude;
			if (d < bestDist) { bestDist = d; best = child; }
		}
		if (best != null) CenterTo(best);
	}

	// Moves the grid so that the target (one of its children) sits at the middle, and makes it the centred object.
	public virtual void CenterTo(Transform target) {
		if (target == null) return;
		Transform t = transform;
		if (target.parent == t) {
			Vector3 local = target.localPosition;
			Vector3 s = t.localScale;
			t.localPosition = new Vector3(-local.x * s.x, -local.y * s.y, t.localPosition.z);
		}
		mCenteredObject = target.gameObject;
	}
}

public class UICenterOnChildCircle : UICenterOnChild {
}
