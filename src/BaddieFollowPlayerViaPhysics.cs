/*
 * Pushes this rigidbody toward the object tagged Player with impulses each physics step. If
 * freezePhysicsOnDisable is set, disabling saves gravity, the kinematic flag and both velocities
 * and then freezes the body; the next enable restores them. The player is looked up once in Start,
 * so a player created later is never followed.
 */
using UnityEngine;

[RequireComponent(typeof(IgnoreCollisionsWithPlayer))]
[RequireComponent(typeof(FreezePhysicsListener))]
[RequireComponent(typeof(Rigidbody))]
public class BaddieFollowPlayerViaPhysics : MonoBehaviour {

	public float speed = 1;
	public float deadZone = .2f;
	public Collider physicsCollider;

	private GameObject _player;

	public bool freezePhysicsOnDisable;
	private FreezePhysicsState _disabledState;


	// Use this for initialization
	void Start () {
		_player = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if ( _player == null  ) {
			return;
		}

		Vector3 position = gameObject.transform.position;
		Vector3 playerPos = _player.transform.position;

		Vector3 diff = playerPos - position;

		// Comparing squared lengths avoids a square root: with deadZone 0.2 the threshold is 0.04,
		// so no force is added within 0.2 units, and none while time is stopped.
		if ( TimeManager.timeScale >= float.Epsilon && diff.sqrMagnitude >= deadZone * deadZone  ) {

			Vector3 direction = diff.normalized;
			rigidbody.AddForce(direction * speed *TimeManager.deltaTime, ForceMode.Impulse);
		}
	}

	void OnEnable () {
		if ( freezePhysicsOnDisable &&  _disabledState != null ) {
			FreezePhysicsState state = _disabledState;
			gameObject.rigidbody.useGravity = state.usedGravity;
			gameObject.rigidbody.isKinematic = state.usedKinematics;
			if ( !gameObject.rigidbody.isKinematic ) {
				gameObject.rigidbody.velocity = state.velocity;
				gameObject.rigidbody.angularVelocity = state.angularVelocity;
			}
			// Clearing the snapshot means an enable with no freeze before it restores nothing.
			_disabledState = null;
		}
		
		//turn on collider
		physicsCollider.enabled = true;
	}
	
	void OnDisable () {
		if ( freezePhysicsOnDisable ) {
			_disabledState = new FreezePhysicsState();
			
			_disabledState.usedGravity = gameObject.rigidbody.useGravity;
			_disabledState.usedKinematics = gameObject.rigidbody.isKinematic;
			
			_disabledState.angularVelocity = gameObject.rigidbody.angularVelocity;
			_disabledState.velocity = gameObject.rigidbody.velocity;
			
			gameObject.rigidbody.useGravity = false;
			gameObject.rigidbody.isKinematic = true;
		}
		
		//turn off collider
		physicsCollider.enabled = false;
	}
}
