using UnityEngine;

/// <summary>
/// The ball's wall-hit hook, called by CapMovementController with the point where the ball met the
/// wall. The base ball has no wall reaction; subclasses override it.
/// </summary>
public class CapMovementCollisionHelper : MonoBehaviour {

	public virtual void OnWallCollision(float x, float y, float z) {
	}
}
