/*
 * Counts nested freeze requests. Only the first freeze broadcasts pausing to physics, particles,
 * animation clips, sprite animators, sound and iTween, and only the release of the last freeze
 * resumes them.
 */
using UnityEngine;

public class Freezer
{
	private static int _freezeStack = 0;
	
	public static bool IsFrozen
	{
		get { return _freezeStack > 0; }	
	}
	//-------------------------------------------------------------------------
	public static void FreezeAll()
	{
		if(_freezeStack == 0)
		{
			FreezePhysicsListener.FreezeAllPhysics();
			FreezeParticleEffect.FreezeAllParticles();
			FreezeAnimClipListener.FreezeAll();
			FreezeSpriteAnimatorListener.FreezeAll();
			FreezeSoundListener.FreezeAll();
			iTween.PauseWithTimeScaleOnly();
		}
		_freezeStack++;
	}
	//-------------------------------------------------------------------------
	public static void UnfreezeAll()
	{
		// With two overlapping freezes the count goes from 2 to 1 with no resume; only the call
		// made at 1 unfreezes everything.
		if(_freezeStack == 1)
		{
			FreezePhysicsListener.UnfreezeAllPhysics();
			FreezeParticleEffect.UnfreezeAllParticles();
			FreezeAnimClipListener.UnfreezeAll();
			FreezeSpriteAnimatorListener.UnfreezeAll();
			FreezeSoundListener.UnfreezeAll();
			iTween.Resume();
		}
		_freezeStack--;
	}
}
