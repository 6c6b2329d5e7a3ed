/*
 * Keeps a static registry of all instances so FreezeAllPhysics and UnfreezeAllPhysics can stop and
 * resume every registered rigidbody together. Freezing saves gravity, the kinematic flag and
 * velocities in a FreezePhysicsState, makes the body kinematic with gravity off and stretches any
 * trail so it stays visible. Unfreezing writes the saved values back and clears the state.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("SYVEVO/Tilt to Live 2/Utility/Freeze Physics Listener")]
public class FreezePhysicsListener : MonoBehaviour
{
    /// <summary>
    /// Entries are added in Awake and removed in OnDestroy; whichever call touches the list first
    /// creates it.
    /// </summary>
    private static List<FreezePhysicsListener> _listeners = null;
	public bool zeroOutPhysicsValues = false;
	private FreezePhysicsState frozenState = null;
	
	//---------------------------------------------------------------------------------------
	private void Awake()
	{
		if(_listeners == null)
		{
			_listeners = new List<FreezePhysicsListener>();	
		}
		_listeners.Add(this);
	}
	//---------------------------------------------------------------------------------------	
	private void Start()
	{
	}
	//---------------------------------------------------------------------------------------
	private void OnDestroy()
	{
		if(_listeners == null)
		{
			return;	
		}
		_listeners.Remove(this);
	}
	//---------------------------------------------------------------------------------------
	private void Update()
	{
	}

	//---------------------------------------------------------------------------------------
	private void FreezePhysics()
	{
        // Zeroing happens before the snapshot, so the body resumes from rest instead of its
        // earlier motion.
        if(zeroOutPhysicsValues && rigidbody.isKinematic == false)
        {
            rigidbody.velocity = Vector3.zero;
            rigidbody.angularVelocity = Vector3.zero;
        }
		
        FreezePhysicsState state = new FreezePhysicsState();
        state.usedGravity = rigidbody.useGravity;
		state.usedKinematics = rigidbody.isKinematic;
		state.angularVelocity = rigidbody.angularVelocity;
		state.velocity = rigidbody.velocity;
		rigidbody.useGravity = false;
		rigidbody.isKinematic = true;
		
        TrailRenderer tr = gameObject.GetComponent<TrailRenderer>();
        if(tr)
        {
            state.trailTime = tr.time;
            // A long trail time keeps the trail from fading while the object is held still.
            tr.time = 999.0f;
        }
		
		frozenState = state;
	}
	//---------------------------------------------------------------------------------------
	private void UnfreezePhysics()
	{
		FreezePhysicsState state = frozenState;
		// Listeners added after a freeze have no saved state and are left as they are.
		if(rigidbody == null || state == null)
		{
			return;	
		}
		
		rigidbody.useGravity = state.usedGravity;
		rigidbody.isKinematic = state.usedKinematics;
        
        if(rigidbody.isKinematic == false)
        {
		    rigidbody.velocity = state.velocity;
		    rigidbody.angularVelocity = state.angularVelocity;
        }
		
		TrailRenderer tr = gameObject.GetComponent<TrailRenderer>();
		if(tr)
		{
			tr.time = state.trailTime;
		}
		frozenState = null;
	}
	//---------------------------------------------------------------------------------------
	public static void FreezeAllPhysics()
	{
		if(_listeners == null)
		{
			_listeners = new List<FreezePhysicsListener>();	
		}
		
		// A second call without an unfreeze between would save the already frozen values; Freezer
		// makes this call only on the first freeze of a stack.
		foreach(FreezePhysicsListener listener in _listeners)
		{
			listener.FreezePhysics();
		}
	}
	//---------------------------------------------------------------------------------------
	public static void UnfreezeAllPhysics()
	{
		if(_listeners == null)
		{
			return;	
		}
		
		foreach(FreezePhysicsListener listener in _listeners)
		{
			listener.UnfreezePhysics();
		}
	}
}
