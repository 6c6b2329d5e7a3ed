/*
 * Button that opens the pause screen, turns on camera blur and pauses the game when clicked or
 * when the application goes to the background. It does nothing if the game is already paused or a
 * DisablePauseTrigger message has switched the trigger off.
 */
using UnityEngine;

public class PauseTriggerListener : ButtonBase
{
	//---------------------------------------------------------------------------------------
	public PauseTriggerListener()
	{
	}
    
	//---------------------------------------------------------------------------------------
	private void Start()
	{
        // A scene with this button resumes any pause left over, so it begins unpaused.
        PauseManager.instance.Resume();
	}
    //---------------------------------------------------------------------------------------
    private void Awake()
    {
        Messenger.AddListener("DisablePauseTrigger", DisablePause);
    }
    //---------------------------------------------------------------------------------------
    private void OnDestroy()
    {
        Messenger.RemoveListener("DisablePauseTrigger", DisablePause);
    }
    //---------------------------------------------------------------------------------------
    private void DisablePause()
    {
        // Both _OnClick and OnApplicationPause check enabled, so once disabled the button no
        // longer pauses the game.
        enabled = false;
    }
    //---------------------------------------------------------------------------------------
	protected override void _OnClick()
	{
        if (!PauseManager.instance.isPaused && enabled)
        {
            ScreenManager.instance.AddScreen("UI_PauseScreen");
            BlurTrigger.TriggerCamBlurOn();
            PauseManager.instance.Pause();
        }
	}
    //-------------------------------------------------------------------------
    private void OnApplicationPause(bool paused)
    {
        if (paused && !PauseManager.instance.isPaused && enabled)
        {
            ScreenManager.instance.AddScreen("UI_PauseScreen");
            BlurTrigger.TriggerCamBlurOn();
            PauseManager.instance.Pause();
        }
    }
}
