/*
 * Registers every instance in a static list so FreezeAll and UnfreezeAll can pause and resume the
 * tk2dSpriteAnimator on every registered object at once.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(tk2dSpriteAnimator))]
public class FreezeSpriteAnimatorListener : MonoBehaviour 
{
	private static List<FreezeSpriteAnimatorListener> _listeners = null;
	private tk2dSpriteAnimator _anim = null;
	
	//-------------------------------------------------------------------------
	private void Awake()
	{
		// Caching the animator in Awake lets Freeze and Unfreeze work before Start, and
		// RequireComponent makes sure one is present.
		_anim = gameObject.GetComponent<tk2dSpriteAnimator>();
		
		if(_listeners == null)
		{
			_listeners = new List<FreezeSpriteAnimatorListener>();	
		}
		_listeners.Add(this);
	}
	//-------------------------------------------------------------------------
	private void OnDestroy()
	{
		if(_listeners == null)
		{
			return;	
		}
		// Removing on destroy keeps the static list from holding destroyed objects that a
		// broadcast would reach.
		_listeners.Remove(this);
	}
	//---------------------------------------------------------------------------------------	
	private void Start()
	{
	}
	//---------------------------------------------------------------------------------------
	private void Update()
	{
	}
	//-------------------------------------------------------------------------
	public void Freeze()
	{
		_anim.Paused = true;
	}
	//-------------------------------------------------------------------------
	public void Unfreeze()
	{
		_anim.Paused = false;
	}
	//-------------------------------------------------------------------------
	public static void FreezeAll()
	{
		if(_listeners == null)
		{
			_listeners = new List<FreezeSpriteAnimatorListener>();	
		}
		
		foreach(FreezeSpriteAnimatorListener listener in _listeners)
		{
			listener.Freeze();
		}
	}
	//-------------------------------------------------------------------------
	public static void UnfreezeAll()
	{
		if(_listeners == null)
		{
			return;	
		}
		
		// Animators created during a freeze are not paused by this class until the next FreezeAll.
		foreach(FreezeSpriteAnimatorListener listener in _listeners)
		{
			listener.Unfreeze();
		}
	}
}
