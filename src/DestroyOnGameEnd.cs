/*
 * Destroys its own game object when GameHasEnded is broadcast.
 */
using UnityEngine;

public class DestroyOnGameEnd : MonoBehaviour {
	

	void OnEnable () {
		Messenger.AddListener("GameHasEnded", OnGameEnd);
	}
	
	void OnDisable () { 
		Messenger.RemoveListener("GameHasEnded", OnGameEnd);
	}

	void OnGameEnd( ) {
		DestroyObject( gameObject );
	}
}
