/*
 * Lazily created singleton that pauses and resumes the game. It fades the music through a Fabric
 * parameter, stops time through TimeManager, notifies each registered PausableEntity and
 * broadcasts GamePaused or GameUnpaused through Messenger.
 */
using UnityEngine;
using System.Collections.Generic;

public class PauseManager
{
	private static PauseManager _instance = null;
	private List<PausableEntity> _pausables = null;
	private bool _paused=false;
	
	public PauseManager()
	{
		_pausables = new List<PausableEntity>();
	}
	//---------------------------------------------------------------------------------------
	public static PauseManager instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new PauseManager();
			}
			return _instance;
		}
	}
	//---------------------------------------------------------------------------------------
	public bool isPaused 
	{ 
		get{ return _paused; } 
	}
	//---------------------------------------------------------------------------------------
	public void AddEntity(PausableEntity entity)
	{
		// Duplicates are ignored so that each Pause or Resume reaches an entity once.
		if(!_pausables.Contains( entity ))
		{
			_pausables.Add ( entity );
		}
	}
	//---------------------------------------------------------------------------------------
	public void RemoveEntity(PausableEntity entity)
	{
		_pausables.Remove ( entity );
	}
	//---------------------------------------------------------------------------------------
	public void Pause()
	{
        // Unlike Resume, Pause does not check _paused, so each call runs every step again.
        FadeMusic();
		_paused=true;
		TimeManager.Pause();
        
		foreach(PausableEntity entity in _pausables)
		{
			entity.Pause();
		}
        
		Messenger.Invoke("GamePaused");

	}
    //-------------------------------------------------------------------------
    private void FadeMusic()
    {
        // The PauseVolume parameter is 1 while paused and goes back to 0 in UnfadeMusic.
        Fabric.EventManager.Instance.SetParameter("music/all_themes", "PauseVolume", 1.0f, null);
    }
    //-------------------------------------------------------------------------
    private void UnfadeMusic()
    {
        Fabric.EventManager.Instance.SetParameter("music/all_themes", "PauseVolume", 0.0f, null);
    }
	//---------------------------------------------------------------------------------------
	public void Resume()
	{
		// Returning early unless paused means the unpause sound and message fire only on a real
		// resume.
		if(!_paused)
			return;
		
        UnfadeMusic();
		TimeManager.Unpause();
		_paused=false;

		foreach(PausableEntity entity in _pausables)
		{
			entity.Resume();
		}
        Fabric.EventManager.Instance.PostEvent("common/unpause_game", Fabric.EventAction.PlaySound);
		Messenger.Invoke("GameUnpaused");
	}
}
