/*
 * Awards a perfect-combo bonus when a baddie is killed with no other baddie hit in between.
 * _targetBaddie holds the tracked baddie. A first hit on an unhurt baddie starts tracking it. A
 * hit on any other baddie, or a superball, goal or empty-wall event, clears it. A "KilledBarrier"
 * for the tracked baddie pays out.
 */
using UnityEngine;

public class PerfectBaddieHitComboMonitor : MonoBehaviour {

	private PinBarrier _targetBaddie;
	public string perfectComboName;
	
	// Use this for initialization
	void Start () {
		_targetBaddie = null;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnEnable(){
		Messenger.AddListener("SuperBallStarted", SuperballEvent);
		Messenger.AddListener("SuperBallEnded", SuperballEvent);
		
		Messenger<int, int, Vector3>.AddListener("hitGoalTrigger", HitGoal);
		Messenger.AddListener("HitEmptyWall", HitWall);
		Messenger<PinBarrier>.AddListener("KilledBarrier", OnBaddieDeath);
		Messenger<PinBarrier, bool>.AddListener("BaddieHit", OnBaddieHit);
	}
	
	void OnDisable(){
		Messenger<PinBarrier, bool>.RemoveListener("BaddieHit", OnBaddieHit);
		Messenger<PinBarrier>.RemoveListener("KilledBarrier", OnBaddieDeath);
		Messenger.RemoveListener("HitEmptyWall", HitWall);
		Messenger<int, int, Vector3>.RemoveListener("hitGoalTrigger", HitGoal);
		Messenger.RemoveListener("SuperBallStarted", SuperballEvent);
		Messenger.RemoveListener("SuperBallEnded", SuperballEvent);
	}
	
	void CancelCombo(){
		_targetBaddie = null;
	}
	
	void StartCombo(PinBarrier baddie){
		_targetBaddie = baddie;	
	}
	
	void AwardCombo(){
		// Reads _targetBaddie, so it must run before CancelCombo clears it, which is the order
		// OnBaddieDeath uses.
		Messenger<int, Vector3>.Invoke(PinballScoreKeeper.SCORE_ADD, PinballScoreKeeper.perfectBonusValue, _targetBaddie.gameObject.transform.position);
		ComboMonitor.Instance.AddLink( new ComboChainLink(perfectComboName));
		Messenger<Vector3>.Invoke("CreateShockwave", _targetBaddie.gameObject.transform.position);
	}
	
	/// <summary>
	/// PinBarrier sends "BaddieHit" before "KilledBarrier", so a one-hit kill of an unhurt baddie
	/// starts and pays the combo within the same OnHit call.
	/// </summary>
	void OnBaddieDeath(PinBarrier dead){
		if(_targetBaddie == dead){
			AwardCombo();
			CancelCombo();
		}
	}
	
	void OnBaddieHit(PinBarrier barrier, bool firstHit){
		// A fresh hit while another baddie is tracked only cancels; the newly hit baddie is not
		// tracked in its place.
		if(firstHit){
			//start is combo
			if(_targetBaddie == null){
				StartCombo(barrier);
			} else { 
				//end combo
				CancelCombo();	
			}
		} else {
			if(_targetBaddie != barrier){
				//end combo
				CancelCombo();	
			}
		}
		
	}
	
	void SuperballEvent(){
		CancelCombo();
	}
	
	void HitGoal(int newAmount, int maxAmount, Vector3 wallPos){
		CancelCombo();	
	}
	
	void HitWall(){
		CancelCombo();
	}
	
}
