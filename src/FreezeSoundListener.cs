/*
 * Registers each instance in a static list so FreezeAll and UnfreezeAll can pause and unpause the
 * Fabric sound event named by soundEventName on every registered object.
 */
using UnityEngine;
using System.Collections.Generic;

public class FreezeSoundListener : MonoBehaviour
{
	private static List<FreezeSoundListener> _listeners = null;
	
	public string soundEventName = "";
	
	//-------------------------------------------------------------------------
	private void Awake()
	{
		if(_listeners == null)
		{
			_listeners = new List<FreezeSoundListener>();	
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
		_listeners.Remove(this);
	}
	//-------------------------------------------------------------------------
	private void Start()
	{
		// Objects created while the Freezer is already frozen missed the FreezeAll broadcast, so
		// they pause their sound here.
		if(Freezer.IsFrozen)
		{
			Freeze();
		}
	}
	//-------------------------------------------------------------------------
	private void Update()
	{
	}
	//-------------------------------------------------------------------------
	public void Freeze()
	{
		// Posts the pause action for soundEventName with this object as the target; Unfreeze posts
		// the matching unpause.
		Fabric.EventManager.Instance.PostEvent(soundEventName, Fabric.EventAction.PauseSound, this.gameObject);
	}
	//-------------------------------------------------------------------------
	public void Unfreeze()
	{
		Fabric.EventManager.Instance.PostEvent(soundEventName, Fabric.EventAction.UnpauseSound, this.gameObject);
	}
	//-------------------------------------------------------------------------
	public static void FreezeAll()
	{
		if(_listeners == null)
		{
			_listeners = new List<FreezeSoundListener>();	
		}
		
		// With no registered listeners nothing happens; creating the list here lets later Awake
		// calls share it.
		foreach(FreezeSoundListener listener in _listeners)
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
		
		foreach(FreezeSoundListener listener in _listeners)
		{
			listener.Unfreeze();
		}
	}
}
