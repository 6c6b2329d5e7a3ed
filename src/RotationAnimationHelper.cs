using UnityEngine;

/// <summary>
/// Spins its object about z at zSpeed degrees a second of game time.
/// </summary>
public class RotationAnimationHelper : MonoBehaviour {
	public float zSpeed;

	void Update () {
		transform.localRotation = transform.localRotation * Quaternion.AngleAxis(zSpeed * TimeManager.deltaTime, Vector3.forward);
	}
}
