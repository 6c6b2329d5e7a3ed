/*
 * Keeps a shared list of every effect that has woken, so FreezeAllParticles and
 * UnfreezeAllParticles can pause and resume all their particle systems together. Each effect
 * records whether its system was playing when frozen, and on unfreeze only those systems play
 * again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pauses its particle system while Freezer freezes, if it was playing, and plays it on again
/// after.
/// </summary>
[RequireComponent(typeof(ParticleSystem))]
public class FreezeParticleEffect : MonoBehaviour
{
	private static List<FreezeParticleEffect> _listeners = null;
	private ParticleSystem _particles = null;
	private bool _paused = false;

	//-------------------------------------------------------------------------
	private void Awake()
	{
		_particles = gameObject.GetComponent<ParticleSystem>();

		if(_listeners == null)
		{
			_listeners = new List<FreezeParticleEffect>();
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
		// A system that was stopped or already paused records false. It is left as it is, so
		// unfreezing does not start effects that had not been running.
		_paused = _particles.isPlaying;
		if(_paused)
		{
			_particles.Pause();
		}
	}
	//-------------------------------------------------------------------------
	public void Unfreeze()
	{
		if(_paused)
		{
			// Play after Pause continues the system from where it stopped rather than restarting
			// it.
			_particles.Play();
			_paused = false;
		}
	}
	//-------------------------------------------------------------------------
	public static void FreezeAllParticles()
	{
		if(_listeners == null)
		{
			_listeners = new List<FreezeParticleEffect>();
		}

		// Creating the list here means a freeze before any Awake walks an empty list instead of
		// failing.
		foreach(FreezeParticleEffect listener in _listeners)
		{
			listener.Freeze();
		}
	}
	//-------------------------------------------------------------------------
	public static void UnfreezeAllParticles()
	{
		if(_listeners == null)
		{
			return;
		}

		foreach(FreezeParticleEffect listener in _listeners)
		{
			listener.Unfreeze();
		}
	}
}
