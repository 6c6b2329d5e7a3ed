/*
 * On contact with an object tagged soccerball, makes its CapMovementController bounce along a
 * vector picked once in Awake from bounceDirection, then plays the goal-hit animation.
 */
using UnityEngine;

public class BumperAnimationController : MonoBehaviour {

	public BounceDirection bounceDirection;
	
	private Animation _anim;
	private Vector3 bounceDir;
	// Use this for initialization
	void Awake () {
		switch (bounceDirection) {
			case BounceDirection.Left:
				bounceDir = new Vector3( -1, 1, 0);
				break;
			case BounceDirection.Right:
				bounceDir = new Vector3( -1, 1, 0);
				break;
			case BounceDirection.Up:
				bounceDir = new Vector3( 1, -1, 0);
				break;
			case BounceDirection.Down:
				bounceDir = new Vector3( 1, -1, 0);
				break;
		}
		_anim = GetComponent<Animation>();
	}
	
	void Start () {
		
	}

	void Update () {

	}
	void OnTriggerEnter( Collider other ) {
		if ( other.gameObject.CompareTag("soccerball")  ) {
			//Redirect the player
			CapMovementController capMove = other.gameObject.GetComponent<CapMovementController>();
			//force the bounce.
			capMove.BounceDirection ( bounceDir );
			// Plays when idle or when the hit clip is already running, which restarts it; any
			// other running clip is left alone.
			if ( !_anim.isPlaying || _anim.IsPlaying("BSPB_GoalHit") ){
				_anim.Play("BSPB_GoalHit");
			}
		}
	}	
}
