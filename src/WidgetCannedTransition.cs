/*
 * Plays AnimationClips on the object's Animation for transitions. The in clip starts at once in
 * OnTransitionInStart and the out clip on the next Update, and each clip's length is reported as
 * its duration.
 */
using UnityEngine;

[AddComponentMenu("SYVEVO/UI/CannedTransition")]
public class WidgetCannedTransition : WidgetBaseTransition
{
	public	AnimationClip	transInAnim;
	public	AnimationClip	transOutAnim;
	
	Animation	transCannedAnimation;
	
	protected override void Start()
	{
		base.Start();
		transCannedAnimation = gameObject.animation;
	}
	
	protected override void OnTransitionInStart()
	{
		if(transCannedAnimation == null)
		{
			// Looked up again because TransitionIn can arrive before Start.
			transCannedAnimation = gameObject.animation;
		}
		transCannedAnimation.Play(transInAnim.name);
	}
	
	protected override void _TransitionIn ()
	{
	}
	
	protected override void _TransitionOut ()
	{
		transCannedAnimation.Play(transOutAnim.name);
	}
	
	protected override float _GetTransInTime()
	{
		return transInAnim.length;
	}
	
	protected override float _GetTransOutTime()
	{
		return transOutAnim.length;
	}
}
