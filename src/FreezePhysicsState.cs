using UnityEngine;

/// <summary>
/// A rigidbody's motion and flags saved while it is frozen or disabled, put back afterwards.
/// </summary>
public class FreezePhysicsState
{
	public bool usedGravity;
	public bool usedKinematics;
	public Vector3 velocity;
	public Vector3 angularVelocity;
	public float trailTime;
}
