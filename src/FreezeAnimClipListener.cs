/*
 * Keeps one shared list of every listener that has woken, so FreezeAll and UnfreezeAll can stop
 * and restart all their Animations together. Each listener remembers whether its Animation was on,
 * so UnfreezeAll re-enables only the ones it switched off and leaves others off.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds its Animation still while Freezer freezes, by disabling it if it was on, and turns it
/// back on after.
/// </summary>
[RequireComponent(typeof(Animation))]
public class FreezeAnimClipListener : MonoBehaviour
{
	/// <summary>
	/// Created lazily by whichever of Awake or FreezeAll runs first. Entries join in Awake and
	/// leave in OnDestroy, so a disabled object stays listed.
	/// </summary>
	private static List<FreezeAnimClipListener> _listeners = null;
	private Animation _anim = null;
	private bool _paused = false;

	//-------------------------------------------------------------------------
	private void Awake()
	{
		_anim = gameObject.GetComponent<Animation>();

		if(_listeners == null)
		{
			_listeners = new List<FreezeAnimClipListener>();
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
	public void Freeze()
	{
		// Freeze and Unfreeze are meant to come in pairs. A second Freeze before Unfreeze sees the
		// Animation already off and records false, so the next Unfreeze leaves it off.
		_paused = _anim.enabled;
		_anim.enabled = false;
	}
	//-------------------------------------------------------------------------
	public void Unfreeze()
	{
		if(_paused)
		{
			_anim.enabled = true;
			_paused = false;
		}
	}
	//-------------------------------------------------------------------------
	public static void FreezeAll()
	{
		if(_listeners == null)
		{
			_listeners = new List<FreezeAnimClipListener>();
		}

		foreach(FreezeAnimClipListener listener in _listeners)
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

		foreach(FreezeAnimClipListener listener in _listeners)
		{
			listener.Unfreeze();
		}
	}
}
