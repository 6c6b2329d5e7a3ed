using UnityEngine;

/// <summary>
/// LaunchBall is not called here; it forwards a LaunchPinball message when something else invokes
/// it.
/// </summary>
public class PinballIntroHook : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void LaunchBall(){
		Messenger.Invoke("LaunchPinball");	
	}
}
