/*
 * Counts down delay in unscaled time with its own IndependentTimeScale, then exits this object's
 * GameScreen and disables itself so the exit happens only once.
 */
using UnityEngine;

public class TimedDismiss : MonoBehaviour {
	
	public	float	delay;
	GameScreen		_screen = null;
	IndependentTimeScale	_timeScaler;
	float			_timeLeft;
	// Use this for initialization
	void Start () {
		_timeScaler = gameObject.AddComponent<IndependentTimeScale>();
		_screen = this.gameObject.GetComponent<GameScreen>();
		_timeLeft = delay;
	}
	
	void Dismiss()
	{
		_screen.ExitScreen();
		this.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		_timeLeft -= _timeScaler.realTimeDelta;
		
		if(_timeLeft < 0)
		{
			Dismiss();
		}
	
	}
}
