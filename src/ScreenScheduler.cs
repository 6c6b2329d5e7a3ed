/*
 * Deactivates a screen when created and reactivates it once the manager's unscaled time has used
 * up the delay; Update returns true at that point.
 */
using UnityEngine;

public class ScreenScheduler
{
	GameObject screen = null;
	public float	timeLeft = 0;
	
	public ScreenScheduler(GameObject scrn, float time)
	{
		screen = scrn;
		screen.SetActive(false);
		timeLeft = time;
	}
	
	public bool Update()
	{
		timeLeft -= ScreenManager.instance.realTimeDelta;
		
		if(timeLeft <= 0)
		{
			screen.SetActive(true);
			return true;
		}
		
		return false;
	}
}
