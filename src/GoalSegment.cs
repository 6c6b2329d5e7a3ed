using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One goal that scores soccer ball hits and shows or hides its tile objects with intro and outro
/// animations.
/// </summary>
public class GoalSegment : MonoBehaviour {
	
	public float laserOrientation;

	public List<GameObject> dependentObjects;

	private bool _initialized;

	public int laserTriggerCount = 3;
	public float triggerMaxGap = 0.25f;
	/// <summary>
	/// Goal hits since the last empty wall hit or re-enable; six unlocks an award.
	/// </summary>
	private int _wallHits;

	// Use this for initialization
	void Start () {
		_initialized = true;
	}

	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter ( Collider other ) {
		if ( other.gameObject.CompareTag("soccerball")  ) {
			Fabric.EventManager.Instance.PostEvent("common/pinball_hit", Fabric.EventAction.PlaySound, this.gameObject );
			//Score some points for the goal
			Messenger<int, Vector3>.Invoke( PinballScoreKeeper.SCORE_ADD, PinballScoreKeeper.goalBaseValue,  other.gameObject.transform.position  );

			//Get that soccerball for our notification
			CapMovementPinballCollisionHelper cap = other.gameObject.GetComponent<CapMovementPinballCollisionHelper>();

			//Send this event to the ball, it's the one to handle it.
			cap.OnWallGoalHit( this );
			
			AwardListener.UpdateAwardProgressWithDelta(AwardType.PyroRectangularGoalHit, 1);
			_wallHits++;
			// Equality means the award fires once per streak, not on every hit past six.
			if ( _wallHits == 6 ){
				AwardListener.UnlockAward(AwardType.HugeGoalSixConsecutive);
			}
		} 		
	}

	void OnEmptyWallHit () {
		_wallHits = 0;
	}

	void OnEnable () {
		_wallHits = 0;
		// A goal lit again before its outro ended keeps its dependents.
		CancelInvoke("DisableDependents");
		foreach( GameObject go in dependentObjects){
			go.SetActive(true);
		}
		
		PlayAnimation("BSPB_GoalIntro");

		Messenger.AddListener("HitEmptyWall", OnEmptyWallHit);
	}
	
	/// <summary>
	/// Each dependent needs a child holding an Animation whose own first child is the star effect.
	/// </summary>
	void PlayAnimation(string animName) {
		foreach( GameObject go in dependentObjects){
			if ( go != null ) {
				Transform tileParent = go.transform.GetChild(0);
				Animation anim = tileParent.GetComponent<Animation>();
				anim.Play(animName);
				//hide star effect
				tileParent.GetChild(0).gameObject.SetActive(false);
			}
		}
	}

	void OnDisable () {
		Messenger.RemoveListener("HitEmptyWall", OnEmptyWallHit);
		_wallHits = 0;
		// Before Start ran, skip the outro and hide dependents at once.
		if( _initialized ) {
			PlayAnimation("BSPB_GoalOutro");
			// Delay lets the outro play before dependents are hidden.
			Invoke("DisableDependents", .52f);
		} else {
			DisableDependents();
		}
	}
	void DisableDependents(){	
		foreach( GameObject go in dependentObjects){
			go.SetActive(false);
		}
	}
}
