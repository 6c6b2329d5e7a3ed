/*
 * Moves the object each frame toward the object tagged Player at a fixed speed scaled by game
 * time. It stops once inside a dead-zone radius, and either axis can be locked so it moves along
 * one line only.
 */
using UnityEngine;

[AddComponentMenu("SYVEVO/Tilt to Live 2/Boss/Follow Player")]
public class FollowPlayer : MonoBehaviour 
{
	public float speed = 1.0f;
	public float deadZone = 0.2f;
    public bool lockXAxis = false;
    public bool lockYAxis = false;

    private GameObject _player;
    //---------------------------------------------------------------------------------------
	private void Start()
	{
        _player = GameObject.FindGameObjectWithTag("Player");
	}
	//---------------------------------------------------------------------------------------
	private void Update()
	{
        if (_player == null)
            return;

        Vector3 pos = gameObject.transform.position;
        Vector3 targetPos = _player.transform.position;
        
        Vector3 deltaPos = targetPos - pos;
        // Squared lengths avoid a square root, so a deadZone of 0.2 stops the object within 0.2
        // units; the full distance is tested before any axis lock is applied.
        if(deltaPos.sqrMagnitude >= deadZone*deadZone)
        {
            if( lockXAxis )
                deltaPos.x = 0;
            if( lockYAxis )
                deltaPos.y = 0;

            // Normalizing makes speed the distance covered per second of game time, however far
            // away the player is.
            deltaPos.Normalize();
            pos += deltaPos * speed * TimeManager.deltaTime;
            gameObject.transform.position = pos;
        }
	}
}
