/*
 * Counts consecutive baddie hits and awards a chain bonus once the count reaches chainThreshold.
 * Every "BaddieHit" raises the single counter. A superball start or end, a goal trigger or an
 * empty-wall hit resets it to zero. Listening starts in OnEnable and stops in OnDisable.
 */
using UnityEngine;

public class PainChainComboMonitor : MonoBehaviour {
	private int _hits;
	public string painchainComboName;
	public int chainThreshold=3;//3 is default value. can be changed in editor
	
	// Use this for initialization
	void Start () {
		_hits = 0;
	} 
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnEnable(){
		Messenger.AddListener("SuperBallStarted", SuperballEvent);
		Messenger.AddListener("SuperBallEnded", SuperballEvent);
		
		Messenger<int, int, Vector3>.AddListener("hitGoalTrigger", HitGoal);
		Messenger.AddListener("HitEmptyWall", HitWall);
		Messenger<PinBarrier, bool>.AddListener("BaddieHit", OnBaddieHit);
	}
	
	void OnDisable(){
		Messenger<PinBarrier, bool>.RemoveListener("BaddieHit", OnBaddieHit);
		Messenger.RemoveListener("HitEmptyWall", HitWall);
		Messenger<int, int, Vector3>.RemoveListener("hitGoalTrigger", HitGoal);
		Messenger.RemoveListener("SuperBallStarted", SuperballEvent);
		Messenger.RemoveListener("SuperBallEnded", SuperballEvent);
	}
	
	void CancelCombo(){
		_hits = 0;
	}
	
	void AwardCombo(Vector3 baddiePos){
		Messenger<int, Vector3>.Invoke(PinballScoreKeeper.SCORE_ADD, PinballScoreKeeper.painChainBonusValue, baddiePos);
		ComboMonitor.Instance.AddLink( new ComboChainLink(painchainComboName));
		Messenger<Vector3>.Invoke("CreateShockwave", baddiePos);
	}
	
	void OnBaddieHit(PinBarrier barrier, bool firstHit){
		_hits++;
		
		// Every hit at or past the threshold pays again: with the default 3, the third, fourth and
		// fifth hits each add the bonus, a combo link and a shockwave.
		if(_hits >= chainThreshold){
			AwardCombo(barrier.gameObject.transform.position);
		}
		
		// This checks the fixed count 3, not chainThreshold, so the award comes on the third hit
		// whatever the threshold is.
		if(_hits == 3){
			AwardListener.UnlockAward((int)Awards.Hattrick);	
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
	
	void OnBallHitPlayer(){
		CancelCombo();
	}
}
