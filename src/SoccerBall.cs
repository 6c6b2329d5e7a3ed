using UnityEngine;

/// <summary>
/// The pinball ball; it is in plow mode while a superball runs.
/// </summary>
public class SoccerBall : MonoBehaviour {
	private bool _plowMode;

	void OnEnable () {
		Messenger.AddListener("SuperBallStarted", OnSuperBallStarted);
		Messenger.AddListener("SuperBallEnded", OnSuperBallEnded);
	}

	void OnDisable () {
		Messenger.RemoveListener("SuperBallStarted", OnSuperBallStarted);
		Messenger.RemoveListener("SuperBallEnded", OnSuperBallEnded);
	}

	void OnSuperBallStarted () {
		_plowMode = true;
	}

	void OnSuperBallEnded () {
		_plowMode = false;
	}

	public bool InPlowMode () {
		return _plowMode;
	}
}
