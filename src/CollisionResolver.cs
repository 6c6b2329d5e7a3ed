using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The scene's enemy registry: live EnemyDotAIs register here while enabled.
/// </summary>
public class CollisionResolver : MonoBehaviour {
	public static CollisionResolver Instance;

	public GameObject killEffectPrefab;

	private List<EnemyDotAI> _enemies;

	public EnemyDotAI[] allEnemies {
		get { return _enemies.ToArray(); }
	}

	void Awake () {
		Instance = this;
		_enemies = new List<EnemyDotAI>();
	}

	public void Register(EnemyDotAI ai) {
		if ( !_enemies.Contains(ai) ) {
			_enemies.Add(ai);
		}
	}

	public void Unregister(EnemyDotAI ai) {
		_enemies.Remove(ai);
	}

	/// <summary>
	/// Removes the enemy and destroys its object; showEffect leaves the kill effect in its place.
	/// </summary>
	public void KillEnemy(EnemyDotAI ai, bool showEffect) {
		if ( ai == null ) {
			return;
		}
		Unregister(ai);
		if ( showEffect && killEffectPrefab != null ) {
			Instantiate(killEffectPrefab, ai.transform.position, Quaternion.identity);
		}
		Destroy(ai.gameObject);
	}
}
