/*
 * Base for widget transitions that GameScreen drives through broadcast messages. TransitionIn and
 * TransitionOut flip the on-screen and off-screen flags, call the start hook at once and defer the
 * tween to the next Update. The time queries raise a shared TransitionTimeArgs to the longest
 * enabled duration. ResetTransitionTransform restores the local transform captured in Awake.
 */
using UnityEngine;

public class WidgetBaseTransition : MonoBehaviour 
{
	public	bool	transitionInEnabled;
	public	bool	transitionOutEnabled;
	
	protected	bool	_transitioningIn = false;
	protected 	bool	_transitioningOut = false;
	/// <summary>
	/// A widget starts off screen, so a TransitionOut before any TransitionIn does nothing, and
	/// repeated calls in the same direction are ignored.
	/// </summary>
	bool	_offScreen = false;
	bool	_onScreen = false;
	Vector3 _origPosition;
	Vector3	_origScale = Vector3.one;
	Quaternion _origRotation = Quaternion.identity;
	
	protected virtual void Start()
	{
	}
	
	void Awake()
	{
		_offScreen = true;
		_onScreen = false;
		
		_origPosition = gameObject.transform.localPosition;
		_origScale = gameObject.transform.localScale;
		_origRotation = gameObject.transform.localRotation;
	}
	
	void Update()
	{
		if(_transitioningIn)
		{
			_transitioningIn = false;
			_TransitionIn();
		}
		if(_transitioningOut)
		{
			_transitioningOut = false;
			_TransitionOut();
		}
	}
	
	public void TransitionIn()
	{
		if(!transitionInEnabled) return;
		
		if(_offScreen)
		{
			_offScreen = false;
			_onScreen = true;
			_transitioningIn = true;
			OnTransitionInStart();
		}
	}
	
	public void TransitionOut()
	{
		if(!transitionOutEnabled) return;
		
		if(_onScreen)
		{
			_onScreen = false;
			_offScreen = true;
			_transitioningOut = true;
			OnTransitionOutStart();
		}
	}
	
	public void GetTransitionInTime(TransitionTimeArgs args)
	{
		if(transitionInEnabled)
		{
			float tempTime = _GetTransInTime();
			// Keeps the maximum: if widgets report 0.5 and 1.2, args.time ends at 1.2.
			if(tempTime > args.time)
				args.time = tempTime;
		}
	}
	
	public void GetTransitionOutTime(TransitionTimeArgs args)
	{
		if(transitionOutEnabled)
		{
			float tempTime = _GetTransOutTime();
			if(tempTime > args.time)
				args.time = tempTime;
		}
	}

	public void ResetTransitionTransform()
	{
		gameObject.transform.localPosition = _origPosition;
		gameObject.transform.localRotation = _origRotation;
		gameObject.transform.localScale = _origScale;
	}

	protected virtual float _GetTransInTime()
	{
		return 0;
	}
	
	protected virtual float _GetTransOutTime()
	{
		return 0;
	}

	protected virtual void OnTransitionInStart(){}
	protected virtual void OnTransitionOutStart(){}
	protected virtual void _TransitionOut(){}
	protected virtual void _TransitionIn(){}
}
