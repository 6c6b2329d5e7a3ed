/*
 * Keeps a stack of UI screens in a singleton that is created lazily on a new GameObject. Screens
 * are loaded from Resources by name, using an -hd variant on iPad when one exists, and each one
 * pushed is placed at a z that steps by -0.5. Pushing a non-popup screen sends every screen
 * beneath it to TransOff and marks them covered. Removing or exiting a screen transitions the
 * covered screens back on. Update advances the delayed-add schedulers, which keep their screen
 * inactive until the delay runs out.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScreenManager : MonoBehaviour
{
	static ScreenManager _instance = null;
	public	static ScreenManager instance
	{
		get
		{
			// A new manager is built whenever none exists, including after OnDisable has cleared
			// the field.
			if(_instance == null)
			{
				GameObject go = new GameObject();
				_instance = go.AddComponent<ScreenManager>();
				_instance.Initialize();
			}
			return _instance;
		}
	}
	
	public	string		startingScreenName;
	
	private List<GameObject> 		_gameObjects;
	private	List<GameScreen>		_screenObjects;
	private List<ScreenScheduler> 	_delayOnAdd;
	/// <summary>
	/// The z given to the next added screen; it starts at 0 and moves by _zDirection on each add,
	/// giving 0, -0.5 and -1.0 for three screens.
	/// </summary>
	private float					_currentZOrder = 0;
		
	private float					_zDirection = -0.5f;
	IndependentTimeScale			_timeScaler;
	
	public float realTimeDelta
	{
		get { return _timeScaler.realTimeDelta; }
	}

	
	// Use this for initialization
	void Start ()
	{
	}
	
	void OnDisable()
	{
		_instance = null;
	}
	
	void Initialize()
	{
		_timeScaler = gameObject.AddComponent<IndependentTimeScale>();
		_gameObjects = new List<GameObject>();
		_screenObjects = new List<GameScreen>();
		_delayOnAdd = new List<ScreenScheduler>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		List<ScreenScheduler> removes = new List<ScreenScheduler>();
		foreach(ScreenScheduler sched in _delayOnAdd)
		{
			if(sched.Update())
			{
				removes.Add (sched);
			}
		}
		
		foreach(ScreenScheduler rem in removes)
			_delayOnAdd.Remove(rem);
	}
	
	public GameObject AddScreen(string name, float delay)
	{
		GameObject go = AddScreen(name);
		
		// The screen is added and shown at once, then the scheduler's constructor deactivates it
		// until the delay ends; a delay of 0 or less leaves it active.
		if(delay > 0 && go != null)
		{
			ScreenScheduler scheduler = new ScreenScheduler(go, delay);
			_delayOnAdd.Add (scheduler);
		}
		
		return go;
		
	}
	
	public GameObject AddScreen(string name)
	{
		GameObject gameObj = LoadScreenObject(name);
		AddScreen(gameObj);
		
		return gameObj;
	}
	
	public void AddScreen(GameObject gameObj)
	{
		if(gameObj)
		{
			Vector3 pos = gameObj.transform.position;

			pos.z = _currentZOrder;
			
			_currentZOrder += _zDirection;
			
			gameObj.transform.position = pos;

			GameScreen gs = gameObj.GetComponent<GameScreen>();
			
			_screenObjects.Add(gs);
			_gameObjects.Add(gameObj);
			
			gs.LoadContent();
			gs.OnAdd();
			gs.SetState(ScreenState.TransOn);
			
			if(!gs.isPopUp)
			{
				for(int i = 0; i < _screenObjects.Count-1; i++)
				{
					GameScreen go = _screenObjects[i];
					go.SetState(ScreenState.TransOff);
					go.isCovered = true;
				}
			}
		}
	}
	
	public void RemoveAllScreens(bool transitionTopScreen)
	{
		List<GameScreen> screens = new List<GameScreen>(_screenObjects);
		
		if(transitionTopScreen)
		{
			// The top screen exits with its own transition, and its GameScreen removes it later;
			// all the other screens are destroyed at once.
			screens[screens.Count-1].ExitScreen();
				screens.RemoveAt(screens.Count-1);
		}
		
		foreach(GameScreen g in screens)
		{
			RemoveScreen(g.gameObject, true);
		}
		
	}
	
	public void RemoveScreen(GameObject screen, bool transitionCoveredScreens)
	{
		GameScreen gs = screen.GetComponent<GameScreen>();
		
		if(transitionCoveredScreens)
		{
			TransitionCoveredScreens(screen);
		}

		_gameObjects.Remove(screen);
		_screenObjects.Remove (gs);
		GameObject.Destroy(screen);
		
		// Undoes one add step; the clamp keeps removals from pushing the next z above 0.
		_currentZOrder -= _zDirection;
		
		if(_currentZOrder > 0.0f) _currentZOrder = 0.0f;
		
		Resources.UnloadUnusedAssets();
	}
	
	public void RemoveAllScreensExcept(GameObject screen)
	{
		List<GameObject> _deads = new List<GameObject>();
		foreach(GameObject g in _gameObjects)
		{
			if(g != screen)
			{
				GameScreen gs = g.GetComponent<GameScreen>();
				_screenObjects.Remove(gs);
				_deads.Add(g);
				g.SetActive(false);
				Debug.Log ("removing screen");
			}
		}
		
		foreach(GameObject go in _deads)
		{
			GameObject.DestroyImmediate(go);
			_gameObjects.Remove (go);
		}
		
		// The next screen goes one step in front of the kept one.
		_currentZOrder = _gameObjects.Count > 0 ? screen.transform.position.z + _zDirection : 0;
	}
	
	public void PopScreen()
	{
		if(_screenObjects.Count > 0)
		{
			_screenObjects[_screenObjects.Count-1].ExitScreen();
		}
	}
	
	public void TransitionCoveredScreens(GameObject screen)
	{
		GameScreen gs = screen.GetComponent<GameScreen>();
		// Popups never cover anything, so removing one uncovers nothing.
		if(gs.isPopUp) return;
		
		int index = _screenObjects.IndexOf(gs);
		
		bool canTakeAction = true;
		
		// If any non-popup screen sits above this one, the screens below stay covered. For
		// example, with the stack [A, B, popup P], removing B uncovers A because P is a popup.
		for(int i = index+1; i < _screenObjects.Count; i++)
		{
			GameScreen gObj = _screenObjects[i];
			if(!gObj.isPopUp)
			{
				canTakeAction = false;
				break;
			}
		}
		
		// Walking down from just below this screen, each popup is reactivated and transitioned on,
		// then the first non-popup beneath them, and the walk stops there.
		if(canTakeAction)
		{
			//uncover
			for(int i = index-1; i >= 0; --i)
			{
				GameScreen gObj = _screenObjects[i];
				gObj.gameObject.SetActive(true);
				gObj.SetState(ScreenState.TransOn);
				gObj.isCovered = false;
				if(!gObj.isPopUp) break;
			}
		}
	}
	
	public GameObject LoadScreenObject(string screenName)
	{
		GameObject obj = null;
		 
		if(DeviceInfo.IsOniPad)
		 	obj = LoadHDScreenObject(screenName);
		
		if(obj != null)
			return obj;
		
		string screenFolderName = "GameUI/" + screenName;
		
		obj = Resources.Load(screenFolderName) as GameObject;
		
		if(obj)
		{
			return GameObject.Instantiate(obj) as GameObject;
		}
		
		return null;
	}
	
	GameObject LoadHDScreenObject(string screenName)
	{
		string screenFolderName = "GameUI/-hd/" + screenName + "-hd";
		
		GameObject obj = Resources.Load(screenFolderName) as GameObject;
		
		if(obj)
		{
			return GameObject.Instantiate(obj) as GameObject;
		}
		
		return null;
	}
}
