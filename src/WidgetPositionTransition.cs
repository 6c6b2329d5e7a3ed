/*
 * Moves the widget in local space with iTween from a start position to an end position in each
 * direction, ignoring time scale, and reports delay plus time as each duration.
 */
using UnityEngine;

[AddComponentMenu("SYVEVO/UI/PositionTransition")]
public class WidgetPositionTransition : WidgetBaseTransition
{
	public	float	positionInDelay = 0;
	public	float	positionInTime = 1;
	public	Vector3	transInStartPosition;
	public	Vector3	transInEndPosition;
	public	iTween.EaseType	positionInEaseType = iTween.EaseType.easeOutCubic;
	
	public	float	positionOutDelay = 0;
	public	float	positionOutTime = 1;
	public	Vector3	transOutStartPosition;
	public	Vector3	transOutEndPosition;
	public	iTween.EaseType	positionOutEaseType = iTween.EaseType.easeOutCubic;

	protected override void Start()
	{
		base.Start();
	}
	
	protected override void OnTransitionInStart()
	{
		
		// Snapping to the start at once keeps the widget from showing at its old position until
		// the tween begins on the next Update.
		gameObject.transform.localPosition = transInStartPosition;
	}
	
	protected override void _TransitionIn ()
	{
		gameObject.transform.localPosition = transInStartPosition;
		
		// The onstart callback snaps to the start again when the delay ends, so the move always
		// begins from transInStartPosition.
		iTween.MoveTo(gameObject, iTween.Hash("position",transInEndPosition, 
											   "isLocal", true,
											   "easetype", positionInEaseType, 
											   "time",positionInTime, 
											 	"delay",positionInDelay, 
											   "onstart", "OnStartPositionIn", 
										   "onstarttarget", gameObject,
											   "ignoretimescale",true));
	}
	
	protected override void _TransitionOut ()
	{
		// The widget stays where it is until onstart fires after the delay and snaps it to
		// transOutStartPosition.
		iTween.MoveTo(gameObject, iTween.Hash("position",transOutEndPosition, 
											  "isLocal", true,
											   "easetype", positionOutEaseType, 
											   "time",positionOutTime,
											   "delay", positionOutDelay, 
											   "onstart", "OnStartPositionOut", 
										   "onstarttarget", gameObject,
											   "ignoretimescale",true));
	}
	
	void OnStartPositionIn()
	{
		gameObject.transform.localPosition = transInStartPosition;
	}
	
	void OnStartPositionOut ()
	{
		gameObject.transform.localPosition = transOutStartPosition;
	}
	
	protected override float _GetTransInTime()
	{
		return positionInDelay + positionInTime;
	}
	
	protected override float _GetTransOutTime()
	{
		return positionOutDelay + positionOutTime;				  	
	}
}
