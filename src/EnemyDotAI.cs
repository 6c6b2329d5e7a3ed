using UnityEngine;

/// <summary>
/// An arena enemy: harmless while SPAWNING, live after spawnTime seconds of game time. It is listed
/// with the CollisionResolver while enabled.
/// </summary>
public class EnemyDotAI : MonoBehaviour {
	public enum STATE {
		SPAWNING,
		ACTIVE
	}

	public STATE state = STATE.SPAWNING;
	public float spawnTime = 1f;
	public bool skipCollisionResolution;

	private float _spawnedFor;

	void Awake () {
		state = STATE.SPAWNING;
		_spawnedFor = 0;
	}

	// Start registers too, for an enemy enabled before the resolver's Awake ran.
	void OnEnable () {
		Register();
	}

	void Start () {
		Register();
	}

	void OnDisable () {
		if ( CollisionResolver.Instance != null ) {
			CollisionResolver.Instance.Unregister(this);
		}
	}

	void Register () {
		if ( CollisionResolver.Instance != null ) {
			CollisionResolver.Instance.Register(this);
		}
	}

	void Update () {
		if ( state == STATE.SPAWNING ) {
			_spawnedFor += TimeManager.deltaTime;
			if ( _spawnedFor >= spawnTime ) {
				state = STATE.ACTIVE;
			}
		}
	}
}
