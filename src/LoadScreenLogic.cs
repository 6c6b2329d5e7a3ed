using UnityEngine;

/// <summary>
/// Counts down _delay, then calls Load once. _loading stops Load from being called again on every
/// frame once a load has started.
/// </summary>
public class LoadScreenLogic : MonoBehaviour {
	
	public string levelToLoad = "UI_MainMenu";	// name of new level to load; level must be in build settings
	public GameObject blackOut;
	public bool useBlackOut = false;
	
	
	float _delay;
	bool _loading = false;
	
	// Use this for initialization
	void Start () {

	}
	
	/// <summary>
	/// An empty levelToLoad never starts a load, so Update keeps calling this every frame after the
	/// delay runs out.
	/// </summary>
	void Load() {
		// load the first in game scene only after this function has been called. Likely called after some contenct has loaded. 
		if (levelToLoad != string.Empty) {
			GameStartUp.LoadLevelAsync(levelToLoad); // set new level to load here, empty strings will not load a level
			_loading = true;
		}
	}
	// Update is called once per frame
	void Update () {
		_delay -= Time.deltaTime;
		if (_delay < 0.0f && _loading == false) {
			Load();
		}
	}
	
	
	public static void LoadLevel(string levelName) {
		LoadLevel(levelName, false);
	}
	
	/// <summary>
	/// Static Method used for changing levels so you don't need to hold on to an instance to call
	/// this functionality.
	/// </summary>
	public static void LoadLevel(string levelName, bool blackOut){
		// This is a two-step load. It removes all screens and shows the loading prefab, then loads
		// "EmptyLoadingScene" after 0.3 s. The SceneLoader in that scene then loads TargetLevel.
		Messenger.Invoke("AboutToLoadLevel"); // used for serialization so no logic is executed after
		ScreenManager.instance.RemoveAllScreens(true);
		
		GameObject loadScreen = ScreenManager.instance.LoadScreenObject("LoadingPrefab");
		LoadScreenLogic logic = loadScreen.AddComponent<LoadScreenLogic>();
		logic.levelToLoad = "EmptyLoadingScene";
		logic._delay = 0.3f;
		
		// Must be set before the empty scene starts, because SceneLoader.Start reads it there.
		SceneLoader.TargetLevel = levelName;
	}
	
	/// <summary>
	/// _delay stays at 0, so the first Update (0 - deltaTime &lt; 0) starts the load at once.
	/// </summary>
	public static void LoadLevelFromLoader(string levelName) {
		GameObject loadScreen = new GameObject();
		LoadScreenLogic logic = loadScreen.AddComponent<LoadScreenLogic>();
		logic.levelToLoad = levelName;
	}
}
