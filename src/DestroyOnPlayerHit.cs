/*
 * Destroys its own game object when PlayerCrashedAndBurned is broadcast.
 */
using UnityEngine;

public class DestroyOnPlayerHit : MonoBehaviour {
	

	void OnEnable () {
		Messenger.AddListener("PlayerCrashedAndBurned", OnPlayerHit);
	}
	
	void OnDisable () { 
		Messenger.RemoveListener("PlayerCrashedAndBurned", OnPlayerHit);
	}

	void OnPlayerHit () {
		DestroyObject( gameObject );
	}
}
