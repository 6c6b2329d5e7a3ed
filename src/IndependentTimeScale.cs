using UnityEngine;

/// <summary>
/// Unscaled seconds between its Updates, so timers run while the game is paused.
/// </summary>
public class IndependentTimeScale : MonoBehaviour {
	
	[HideInInspector]
	public float realTimeDelta = 0.0f;
	
	float _lastTime;
	
	void Awake() {
		_lastTime = Time.realtimeSinceStartup;
	}
	
	void Update() {
		float now = Time.realtimeSinceStartup;
		realTimeDelta = now - _lastTime;
		_lastTime = now;
	}
}
