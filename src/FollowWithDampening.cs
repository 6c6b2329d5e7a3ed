/*
 * Eases its transform toward a target each frame, optionally using the Player-tagged object as
 * target and snapping onto it at start.
 */
using UnityEngine;

public class FollowWithDampening : MonoBehaviour
{
	public Transform target;
	public float 	dampening;
    public bool     followPlayer = false;
    public bool     startOnTarget = false;

	private Transform _trans;
	//-------------------------------------------------------------------------------
	void Start ()
	{
        if (followPlayer)
        {
            target = GameObject.FindGameObjectWithTag("Player").transform;
        }
        if (startOnTarget)
        {
            transform.position = target.position;
        }
		
		_trans = transform;
	}
	//-------------------------------------------------------------------------------
	void Update ()
	{
        if (TimeManager.timeScale <= 0.0f)
            return;

		Vector3 pos = _trans.position;
		Vector3 targetPos = target.position;
		// Lerp closes a fixed fraction of the gap per frame, so dampening 0.1 covers 10% each
		// frame and the rate follows frame rate, not deltaTime.
		_trans.position = Vector3.Lerp( pos, targetPos, dampening );
	}
}
