using UnityEngine;

/// <summary>
/// Moves the ball by its velocity on game time, bouncing it off the edges of the WorldBoundary.
/// </summary>
public class CapMovementController : MonoBehaviour {
	public Vector3 velocity;
	public float radius;

	private WorldBoundary _bounds;
	private CapMovementCollisionHelper _helper;

	void Start () {
		GameObject bounds = GameObject.FindGameObjectWithTag("worldBounds");
		if ( bounds != null ) {
			_bounds = bounds.GetComponent<WorldBoundary>();
		}
		_helper = GetComponent<CapMovementCollisionHelper>();
	}

	void Update () {
		Vector3 pos = transform.position + velocity * TimeManager.deltaTime;
		if ( _bounds == null ) {
			transform.position = pos;
			return;
		}
		// At most one wall per axis; the velocity is turned back inside and the ball put on the edge.
		Vector3 hit = pos;
		bool hitX = false, hitY = false;
		if ( pos.x - radius < _bounds.Left ) {
			pos.x = _bounds.Left + radius; hit.x = _bounds.Left; velocity.x = Mathf.Abs(velocity.x); hitX = true;
		} else if ( pos.x + radius > _bounds.Right ) {
			pos.x = _bounds.Right - radius; hit.x = _bounds.Right; velocity.x = -Mathf.Abs(velocity.x); hitX = true;
		}
		if ( pos.y + radius > _bounds.Top ) {
			pos.y = _bounds.Top - radius; hit.y = _bounds.Top; velocity.y = -Mathf.Abs(velocity.y); hitY = true;
		} else if ( pos.y - radius < _bounds.Bottom ) {
			pos.y = _bounds.Bottom + radius; hit.y = _bounds.Bottom; velocity.y = Mathf.Abs(velocity.y); hitY = true;
		}
		transform.position = pos;
		if ( (hitX || hitY) && _helper != null ) {
			_helper.OnWallCollision(hit.x, hit.y, hit.z);
		}
	}

	/// <summary>
	/// Multiplies the velocity by dir per axis: (-1, 1, 0) turns it back along x.
	/// </summary>
	public void BounceDirection(Vector3 dir) {
		velocity = Vector3.Scale(velocity, dir);
	}
}
