using UnityEngine;

/// <summary>
/// Passed by reference through BroadcastMessage so every receiver can raise time to the max.
/// </summary>
public class TransitionTimeArgs
{
	public	float time = 0;
}

public class UIScreenShakeTransition : MonoBehaviour
{
	public	float	amount;
	public	float	time;
	public	float	delay;
	
	float	delayLeft;
	
	// Use this for initialization
	void Start()
	{
		delayLeft = delay;
	}
	
	// Update is called once per frame
	void Update()
	{
		// Counts on TimeManager time, not unscaled time, so the shake waits while that clock is
		// paused.
		delayLeft -= TimeManager.deltaTime;
		
		if(delayLeft <= 0)
		{
			// Fires once, then disables itself.
			Messenger<float,float,int>.Invoke("camShake", amount, time, LayerMask.NameToLayer("2D UI"));
			this.enabled = false;
		}
	}
}
