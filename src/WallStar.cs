using UnityEngine;

/// <summary>
/// Flies a star from the wall (startPos) to its place in the background (endPos) over flightTime
/// seconds of game time, then has the StarMonitor light that star and removes itself.
/// </summary>
public class WallStar : MonoBehaviour {
	public Vector3 startPos;
	public Vector3 endPos;
	public GameObject starObject;
	public StarMonitor monitor;
	public int starsLit;
	public float flightTime = 0.5f;

	private float _elapsed;

	void Update () {
		_elapsed += TimeManager.deltaTime;
		float t = flightTime > 0 ? Mathf.Clamp01(_elapsed / flightTime) : 1f;
		transform.position = Vector3.Lerp(startPos, endPos, t);
		if ( t >= 1f ) {
			// Its object is removed first (at the frame's end), so the star lights up once whatever the monitor does.
			Destroy(gameObject);
			if ( monitor != null ) {
				monitor.LightUpStarHelper(starObject, starsLit);
			}
		}
	}
}
