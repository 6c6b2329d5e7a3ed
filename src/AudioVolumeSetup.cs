using UnityEngine;

/// <summary>
/// The saved sound-effect volume, 0 to 1.
/// </summary>
public class AudioVolumeSetup {
	private static string _sfxVolumeKey = "SETTING_SFX";
	
	/// <summary>
	/// 1 when nothing has been saved.
	/// </summary>
	public static float GetSFXVolume() {
		return PlayerPrefs.GetFloat(_sfxVolumeKey, 1.0f);
	}
}
