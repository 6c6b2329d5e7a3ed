/*
 * Forwards both barrier-kill messages as the voice system's kill message and ignores which barrier
 * died, so BaronVoiceSystem can count kills.
 */
using UnityEngine;

public class ComboVoiceListener : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable () {
		Messenger<PinBarrier>.AddListener("KilledBarrier", OnKill);
		Messenger<PinBarrier>.AddListener("KilledBarrierViaSuperball", OnKill);
	}

	void OnDisable () {
		Messenger<PinBarrier>.RemoveListener("KilledBarrier", OnKill);
		Messenger<PinBarrier>.RemoveListener("KilledBarrierViaSuperball", OnKill);
	}

	void OnKill ( PinBarrier link) {
		Messenger.Invoke(BaronVoiceSystem.MSG_KILL);
	}
}
