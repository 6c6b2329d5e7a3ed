using UnityEngine;

/// <summary>
/// The game's start, in the first scene: loads settings, brings up billing, and loads levels.
/// </summary>
public class GameStartUp : MonoBehaviour {
	
	/// <summary>
	/// True once billing has reported it is ready; store UI waits on it.
	/// </summary>
	public static bool IAP_ENABLED = false;
	
	void Start () {
		TiltSensitivitySetting.LoadSetting();
		
		Unibiller.onBillerReady += OnBillerReady;
		Unibiller.Initialise();
	}
	
	void OnDestroy() {
		Unibiller.onBillerReady -= OnBillerReady;
	}
	
	void OnBillerReady(UnibillState state) {
		if (state == UnibillState.SUCCESS) {
			IAP_ENABLED = true;
		}
	}
	
	public static void LoadLevel(string levelName) {
		Application.LoadLevel(levelName);
	}
	
	public static void LoadLevelAsync(string levelName) {
		Application.LoadLevelAsync(levelName);
	}
}
