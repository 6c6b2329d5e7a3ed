/*
 * After delay seconds, loads the "Classic_oldschool" or "Classic" level depending on
 * Preferences.IsClassicOldSchool().
 */
using UnityEngine;

public class LoadClassicOnDelay : MonoBehaviour {
	public float delay;
	// Use this for initialization
	void Start () {
		Invoke("LoadClassic", delay);
	}
	
	private void LoadClassic(){
		
        if (Preferences.IsClassicOldSchool()) {
            LoadScreenLogic.LoadLevel("Classic_oldschool", true);
        }
        else {
            LoadScreenLogic.LoadLevel("Classic", true);
        }
	}
}
