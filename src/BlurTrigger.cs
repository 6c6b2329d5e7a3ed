using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On a camera: TriggerCamBlurOn turns on the blur of every live one (its blurEffect, if set).
/// </summary>
public class BlurTrigger : MonoBehaviour {
	
	public Behaviour blurEffect;
	public bool blurOn = false;
	
	static List<BlurTrigger> _live = new List<BlurTrigger>();
	
	void OnEnable() {
		_live.Add(this);
	}
	
	void OnDisable() {
		_live.Remove(this);
	}
	
	public static void TriggerCamBlurOn() {
		foreach (BlurTrigger trigger in _live) {
			if (trigger != null) {
				trigger.blurOn = true;
				if (trigger.blurEffect != null) {
					trigger.blurEffect.enabled = true;
				}
			}
		}
	}
}
