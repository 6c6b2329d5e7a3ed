/*
 * Fades the alpha of a UIPanel on this object during screen transitions. Each direction tweens
 * from its start alpha to its end alpha with iTween, ignoring time scale and calling UpdateAlpha
 * on every step. Each direction reports its delay plus its time as its duration to GameScreen.
 */
using UnityEngine;

[AddComponentMenu("SYVEVO/UI/AlphaTransition")]
public class WidgetAlphaTransition : WidgetBaseTransition
{
	public	float	alphaInDelay = 0;
	public	float	alphaInTime = 1;
	public	float	alphaInStart = 1;
	public	float	alphaInEnd = 1;
	
	public	float	alphaOutDelay = 0;
	public	float	alphaOutTime = 1;
	public	float	alphaOutStart = 1;
	public	float	alphaOutEnd = 1;
	
	UIPanel _alphaPanel = null;

	protected override void Start()
	{
		base.Start();
		
		// The panel is looked up only when a direction is enabled; OnTransitionInStart repeats the
		// lookup because TransitionIn can be broadcast before Start has run.
		if(transitionInEnabled || transitionOutEnabled)
		{
			_alphaPanel = gameObject.GetComponent<UIPanel>();
		}
	}
	
	protected override void OnTransitionInStart()
	{
		if(_alphaPanel == null)
		{
			if(transitionInEnabled || transitionOutEnabled)
			{
				_alphaPanel = gameObject.GetComponent<UIPanel>();
			}
		}
	
		// Setting the start alpha at once avoids a frame at the old alpha, since the tween only
		// begins on the next Update.
		UpdateAlpha(alphaInStart);
	}
	
	protected override void _TransitionIn ()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", alphaInStart, 
										   "to", alphaInEnd, 
										   "time", alphaInTime, 
										   "delay", alphaInDelay, 
										   "onupdate", "UpdateAlpha", 
										   "onupdatetarget", gameObject,
										   "ignoretimescale", true));
	}
	
	protected override void _TransitionOut ()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", alphaOutStart, 
										   "to", alphaOutEnd, 
										   "time", alphaOutTime, 
										   "delay", alphaOutDelay, 
										   "onupdate", "UpdateAlpha", 
										   "onupdatetarget", gameObject,
										   "ignoretimescale", true));
	}
	
	void UpdateAlpha(float val)
	{
		_alphaPanel.alpha = val;
	}
	
	protected override float _GetTransInTime()
	{
		return alphaInDelay + alphaInTime;
	}
	
	protected override float _GetTransOutTime()
	{
		return alphaOutDelay + alphaOutTime;				  	
	}
}
