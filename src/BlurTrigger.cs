using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On a camera: TriggerCamBlurOn turns on the blur of every live one (its blurEffect, if set); it
/// goes off when the game is unpaused.
/// </summary>
public class BlurTrigger : MonoBehaviour {
	
	public Behaviour blurEffect;
	public bool blurOn = false;
	
	static List<BlurTrigger> _live = new List<BlurTrigger>();
	
	void OnEnable() {
		_live.Add(this);
		Messenger.AddListener("GameUnpaused", BlurOff);
	}
	
	void OnDisable() {
		_live.Remove(this);
		Messenger.RemoveListener("GameUnpaused", BlurOff);
	}
	
	public static void TriggerCamBlurOn() {
		foreach (BlurTrigger trigger in _live) {
			if (trigger != null) {
				trigger.SetBlur(true);
			}
		}
	}
	
	void BlurOff() {
		SetBlur(false);
	}
	
	void SetBlur(bool on) {
		blurOn = on;
		if (blurEffect != null) {
			blurEffect.enabled = on;
		}
	}
}
