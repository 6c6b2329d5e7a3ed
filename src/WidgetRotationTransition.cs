/*
 * Rotates the widget in local space with iTween during transitions. It resets the rotation to the
 * start Euler angles and adds the difference between the end and start angles, ignoring time
 * scale. Each direction reports its delay plus its time as its duration.
 */
using UnityEngine;

[AddComponentMenu("SYVEVO/UI/RotationTransition")]
public class WidgetRotationTransition : WidgetBaseTransition
{
	public	float	rotationInDelay = 0;
	public	float	rotationInTime = 1;
	public	Vector3	transInStartRotation;
	public	Vector3	transInEndRotation;
	public	iTween.EaseType	rotationInEaseType = iTween.EaseType.easeOutCubic;
	
	public	float	rotationOutDelay = 0;
	public	float	rotationOutTime = 1;
	public	Vector3	transOutStartRotation;
	public	Vector3	transOutEndRotation;
	public	iTween.EaseType	rotationOutEaseType = iTween.EaseType.easeOutCubic;

	protected override void Start()
	{
		base.Start();
	}
	
	protected override void OnTransitionInStart()
	{
		gameObject.transform.localRotation = Quaternion.Euler(transInStartRotation);
	}
	
	protected override void _TransitionIn ()
	{	
		gameObject.transform.localRotation = Quaternion.Euler(transInStartRotation);
		// RotateAdd takes a relative amount, so the end is reached only from the start angles; for
		// example, a start of (0,0,90) and an end of (0,0,0) give an amount of (0,0,-90).
		Vector3 val = transInEndRotation - transInStartRotation;
		iTween.RotateAdd(gameObject, iTween.Hash(
											   "amount", val,
											   "isLocal", true,
											   "easetype", rotationInEaseType, 
											   "time", rotationInTime, 
											   "delay", rotationInDelay, 
											   "onstart", "OnStartRotationIn", 
											   "onstarttarget", gameObject,
											   "ignoretimescale",true
											   ));
	}
	
	protected override void _TransitionOut ()
	{
		// Unlike the position transition, the out rotation snaps to its start at once, before the
		// delay.
		gameObject.transform.localRotation = Quaternion.Euler(transOutStartRotation);
		Vector3 val = transOutEndRotation - transOutStartRotation;
		iTween.RotateAdd(gameObject, iTween.Hash(
											   "amount", val,
											   "isLocal", true,
											   "easetype", rotationOutEaseType, 
											   "time",rotationOutTime,
											   "delay", rotationOutDelay, 
											   "onstart", "OnStartRotationOut", 
											   "onstarttarget", gameObject,
											   "ignoretimescale",true
											   ));
	}
	
	/// <summary>
	/// Called by iTween when the delay ends; it re-applies the start rotation so the added amount
	/// lands on the end rotation.
	/// </summary>
	void OnStartRotationIn()
	{
		gameObject.transform.localRotation = Quaternion.Euler(transInStartRotation);
	}
	
	void OnStartRotationOut ()
	{
		gameObject.transform.localRotation = Quaternion.Euler(transOutStartRotation);
	}
	
	protected override float _GetTransInTime()
	{
		return rotationInDelay + rotationInTime;
	}
	
	protected override float _GetTransOutTime()
	{
		return rotationOutDelay + rotationOutTime;				  	
	}
}
