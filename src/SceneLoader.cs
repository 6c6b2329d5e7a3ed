using UnityEngine;

public class SceneLoader : MonoBehaviour {
	public static string TargetLevel;
	
	/// <summary>
	/// Returns the last requested target level, not necessarily a scene that has finished loading.
	/// </summary>
	public static string LastSceneLoaded {
		get {
			return TargetLevel;
		}
	}
	
	// Use this for initialization
	void Start () {
		LoadScreenLogic.LoadLevelFromLoader(TargetLevel);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
