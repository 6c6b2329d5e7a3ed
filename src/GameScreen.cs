/*
 * Runs one UI screen through the OffScreen, TransOn, Active, TransOff and Dead states. SetState
 * broadcasts TransitionIn or TransitionOut to child widgets and starts a countdown as long as the
 * longest transition time those widgets reported at Start. Update counts this down with the
 * manager's unscaled delta, then posts FinishedTransitionOn or FinishedTransitionOff. ExitScreen
 * marks the screen as exiting and uncovers the screens beneath it, so once its transition off ends
 * the screen is deactivated and removed from ScreenManager.
 */
using UnityEngine;

[AddComponentMenu("SYVEVO/UI/GameScreen")]
public class GameScreen : MonoBehaviour
{
	[HideInInspector]
	public string screenName = string.Empty;
	public 	bool		isPopUp;
	[HideInInspector]
	public	bool		isCovered;
	
	private float timeLeft = 0;

	private	ScreenState _state;

	private	bool		_isExiting;
	
	private	float		_transOnTime;
	private	float		_transOffTime;
	
	public ScreenState State
	{
		get { return _state; }
	}
	
	public bool IsExiting
	{
		get { return _isExiting; }
	}
	
	// Use this for initialization
	void Awake()
	{
		_state = ScreenState.OffScreen;
	}
	
	// Use this for initialization
	void Start ()
	{
		// Computed once in Start, so widget timings changed after Start are not picked up.
		_transOnTime = CalculateTransOnTime();
		_transOffTime = CalculateTransOffTime();
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (_state == ScreenState.TransOn)
		{
			timeLeft -= ScreenManager.instance.realTimeDelta;
			if (timeLeft <= 0)
			{
				OnFinishTransitionOn();
  				_state = ScreenState.Active;
			}
		}
		
		if (_state == ScreenState.TransOff)
		{
			timeLeft -= ScreenManager.instance.realTimeDelta;
			if (timeLeft <= 0)
			{
				OnFinishTransitionOff();
				_state = ScreenState.OffScreen;
				// Deactivating stops further Updates, so an exiting screen is removed here within
				// the same frame.
				gameObject.SetActive(false); 
				
				if (_isExiting)
				{
					_state = ScreenState.Dead;
 					ScreenManager.instance.RemoveScreen(gameObject, false);
				}
			}
		}
	}
	
	public void SetState(ScreenState state)
	{
		// Repeated states are ignored, and an exiting screen accepts no more changes; ExitScreen
		// sets the flag after requesting TransOff, which locks the screen into its transition off.
		if (_state == state || _isExiting) return;
		
		if (_state == ScreenState.OffScreen && state == ScreenState.TransOn)
		{
			ResetScreenTransforms(gameObject);
		}
		
		_state = state;
		
		if (_state == ScreenState.TransOn)
		{
			TransitionWidgetsOn(gameObject);
			
 			timeLeft = _transOnTime;
		}
		else if ( _state == ScreenState.TransOff)
		{
			TransitionWidgetsOff(gameObject);
			
			timeLeft = _transOffTime;
		}
	}
	
	public void LoadContent()
	{
		
	}
	
	public void OnAdd()
	{
		
	}
	
	public void ExitScreen()
	{
		SetState(ScreenState.TransOff);
		_isExiting = true;
		
		ScreenManager.instance.TransitionCoveredScreens(gameObject);
		
		Messenger<GameScreen>.Invoke("exitingGameScreen", this);
	}
	
	private float CalculateTransOnTime()
	{
		TransitionTimeArgs args = new TransitionTimeArgs();
		// args.time starts at 0, so with no enabled widget transitions the state change completes
		// on the next Update.
		gameObject.BroadcastMessage("GetTransitionInTime", args, SendMessageOptions.DontRequireReceiver);
		return args.time;
	}
	
	private float CalculateTransOffTime()
	{
		TransitionTimeArgs args = new TransitionTimeArgs();
		gameObject.BroadcastMessage("GetTransitionOutTime", args, SendMessageOptions.DontRequireReceiver);
		return args.time;
	}
	
	private void OnFinishTransitionOff()
	{
		Messenger<GameObject>.Invoke ("FinishedTransitionOff", gameObject);
	}
	
	private void OnFinishTransitionOn()
	{
		Messenger<GameObject>.Invoke ("FinishedTransitionOn", gameObject);
	}
	
	private void ResetScreenTransforms(GameObject parent)
	{
		parent.BroadcastMessage("ResetTransitionTransform", SendMessageOptions.DontRequireReceiver);
	}
	
	private void TransitionWidgetsOn(GameObject parent)
	{
		parent.BroadcastMessage("TransitionIn", SendMessageOptions.DontRequireReceiver);
	}
	
	private void TransitionWidgetsOff(GameObject parent)
	{
		parent.BroadcastMessage("TransitionOut", SendMessageOptions.DontRequireReceiver);
	}
}
