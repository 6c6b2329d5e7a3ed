/*
 * Pushes the Rigidbody toward the Player-tagged object every frame with a force scaled by game
 * time. When freezePhysicsOnDisable is set, disabling the component saves the body's gravity,
 * kinematic flag and velocities in a FreezePhysicsState, then holds the body in place as kinematic
 * with gravity off. Enabling the component again writes those values back and clears the saved
 * state.
 */
using UnityEngine;

[AddComponentMenu("SYVEVO/Tilt to Live 2/Boss/Follow Player (Physics Driven)")]
[RequireComponent(typeof(Rigidbody))]
public class FollowPlayerWithPhysics : MonoBehaviour 
{

    public float followForce = 10.0f;
    public ForceMode forceModeToUse = ForceMode.VelocityChange;
    public bool freezePhysicsOnDisable = false;

    private GameObject player;
    /// <summary>
    /// Holds the body settings from the last OnDisable; null means there is nothing to restore.
    /// </summary>
    private FreezePhysicsState _disabledState = null;

	//---------------------------------------------------------------------------------------
	private void Start()
	{
        _disabledState = null;
        player = GameObject.FindGameObjectWithTag("Player");
	}
    //---------------------------------------------------------------------------------------
    private void OnEnable()
    {
        if(freezePhysicsOnDisable && _disabledState != null)
        {
            FreezePhysicsState state = _disabledState;
            rigidbody.useGravity = state.usedGravity;
            rigidbody.isKinematic = state.usedKinematics;

            // Saved velocities are written back only when the restored body is simulated again,
            // not kinematic.
            if (rigidbody.isKinematic == false)
            {
                rigidbody.velocity = state.velocity;
                rigidbody.angularVelocity = state.angularVelocity;
            }
            _disabledState = null;
        }
    }
    //---------------------------------------------------------------------------------------
    private void OnDisable()
    {
        if(freezePhysicsOnDisable)
        {
            _disabledState = new FreezePhysicsState();
            _disabledState.usedGravity = rigidbody.useGravity;
            _disabledState.usedKinematics = rigidbody.isKinematic;
            _disabledState.angularVelocity = rigidbody.angularVelocity;
            _disabledState.velocity = rigidbody.velocity;
            rigidbody.useGravity = false;
            rigidbody.isKinematic = true;
        }
    }
    //---------------------------------------------------------------------------------------
	private void Update()
	{
        Vector3 pos = gameObject.transform.position;
        Vector3 toPlayer = player.transform.position - pos;
        toPlayer = toPlayer.normalized;
        // The direction is normalized so distance does not change the push; with followForce 10 in
        // VelocityChange mode, a 1/60 s frame at scale 1 adds about 0.17 units per second of
        // velocity.
        rigidbody.AddForce(toPlayer * followForce * TimeManager.deltaTime, forceModeToUse);
	}
}
