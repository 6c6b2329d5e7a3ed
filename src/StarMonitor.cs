/*
 * Drives the background star display for goal progress, superball mode and player death. A goal
 * trigger lights stars in list order in proportion to newAmount over maxAmount. For each new star
 * it spawns a WallStar from the wall, handing it the star, this monitor and the earlier lit count,
 * which are the arguments LightUpStarHelper takes. litStars is the shared lit count, reset when
 * superball ends or the player is hit. Superball shows all stars with its own animation, and a
 * player hit blocks all later light-ups.
 */
using UnityEngine;
using System.Collections.Generic;
using Fabric;

public class StarMonitor : MonoBehaviour {
	public GameObject wallStarPrefab;
	
	public List<GameObject> orderedStarList;
	
	public List<GameObject> borders;
	
	private int litStars;
	private bool _inSuperBall;
	private bool _stopLightUps;
	
	void OnEnable(){
		Messenger<int, int, Vector3>.AddListener("hitGoalTrigger", OnHitGoal);
		Messenger.AddListener("SuperBallEnded", SuperBallEnded);
		Messenger.AddListener("SuperBallStarted", SuperBallStarted);
		Messenger.AddListener("GameHasEnded", OnGameEnd);
		Messenger.AddListener("PlayerCrashedAndBurned", OnPlayerHit);
		Messenger<PinBarrier, bool>.AddListener("BaddieHit", OnBaddieHit);
	}
	
	void OnDisable(){
		Messenger<PinBarrier, bool>.RemoveListener("BaddieHit", OnBaddieHit);
		Messenger.RemoveListener("PlayerCrashedAndBurned", OnPlayerHit);
		Messenger.RemoveListener("GameHasEnded", OnGameEnd);
		Messenger.RemoveListener("SuperBallStarted", SuperBallStarted);
		Messenger.RemoveListener("SuperBallEnded", SuperBallEnded);
		Messenger<int, int, Vector3>.RemoveListener("hitGoalTrigger", OnHitGoal);
	}
	
	void OnGameEnd(){
		// Runs the superball teardown only if superball is active, which hides the stars and
		// borders and zeroes the count.
		if(_inSuperBall){
			SuperBallEnded();
		}	
	}
	
	void OnPlayerHit(){
		_stopLightUps = true;
		
		StopStarAnims();
		
		foreach(GameObject star in orderedStarList){
			star.SetActive(false);
		}
		
		litStars = 0;
		
		
		gameObject.animation.Play("bgDeath");
		
		EventManager.Instance.PostEvent("common/machine_turnoff", EventAction.PlaySound, gameObject);
		
		Messenger.Invoke(BaronVoiceSystem.MSG_DEATH);
		
	}
	
	void OnBaddieHit(PinBarrier barrier, bool firstHit){
		PlayDing();
	}
	
	void PlayDing(){
		if(!_inSuperBall){
			gameObject.animation.Play("DING");
		}
	}
	
	void OnHitGoal(int newAmount, int maxAmount, Vector3 wallPos){
		// Float division keeps the fraction: with 10 stars and 3 of 8, 10 times 0.375 is 3.75,
		// which truncates to 3 stars.
		float percent = (float)newAmount / (float)maxAmount ;
		
		int toBeLit = (int)(orderedStarList.Count * percent);
		
		
		// Only a rise lights stars; if toBeLit drops below litStars, the lit stars stay lit.
		if(toBeLit > litStars){
			// Runs before litStars is updated, because LightUpNewStars uses the old count as the
			// start index of the new stars.
			LightUpNewStars(toBeLit-litStars, wallPos);
		
			litStars = toBeLit;
		}
		PlayDing();
	}
	
	void LightUpNewStars(int count, Vector3 wallPos){
		// The range starts just after the stars already lit, so going from 3 to 5 takes indices 3
		// and 4.
		List<GameObject> newLitStars = orderedStarList.GetRange(litStars, count);
		
		foreach(GameObject star in newLitStars){
			
			Vector3 cutoutPos = wallStarPrefab.transform.position;
			
			//create fly out object
			wallPos.z = cutoutPos.z;
			GameObject wallStar = Instantiate(wallStarPrefab, wallPos, Quaternion.identity) as GameObject;
			
			Vector3 endPos = star.transform.position;
			endPos.z = cutoutPos.z;
			
			WallStar ws = wallStar.GetComponent<WallStar>();
			ws.endPos = endPos;
			ws.startPos = wallPos;
			ws.starObject = star;
			ws.monitor = this;
			// Every flying star in this batch gets the count from before the batch.
			ws.starsLit = litStars;
		}
	}
	
	public void LightUpStarHelper(GameObject star, int pastStarsLit){
		// Arrivals during superball, or after a player hit, are ignored.
		if(!_inSuperBall && !_stopLightUps){
		
			float animTime = 0;
			// Once any star is lit, the new star's glow starts at the first star's current
			// animation time, so all the glows pulse together.
			if(pastStarsLit > 0){
				
				AnimationState state = orderedStarList[0].animation["BSPB_BgStarGlow"];
			
				animTime = state.time;
			}
		
			EventManager.Instance.PostEvent("common/starlightup", EventAction.PlaySound, gameObject);
			
			
			star.SetActive(true);
			star.animation.Play("BSPB_BgStarGlow");
			star.animation["BSPB_BgStarGlow"].time = animTime;
		
		}
	}
	
	void SuperBallStarted(){
		_inSuperBall = true;
		
		foreach(GameObject star in orderedStarList){
			star.SetActive(true);
		}
		
		StopStarAnims();
		
		animation.Play("BSPB_BgStarsSuperball");
	}
	
	void SuperBallEnded(){
		_inSuperBall = false;
		
		animation.Rewind("BSPB_BgStarsSuperball");
		animation.Stop();
		
		HideBorders();
		
		foreach(GameObject star in orderedStarList){
			star.SetActive(false);
		}
		
		// Zeroing the count lets the next goal trigger light stars again from the first.
		litStars = 0;
	}
	
	void StopStarAnims(){
		//stop animations
		foreach(GameObject star in orderedStarList){
			star.animation.Stop();
		}
	}
	
	void HideBorders(){
		foreach(GameObject border in borders){
			border.SetActive(false);	
		}
	}
	
	// Use this for initialization
	void Start () {
		_stopLightUps = false;
		_inSuperBall = false;
		
		//turn off stars
		foreach(GameObject star in orderedStarList){
			star.SetActive(false);
		}
		
		Invoke("DoPowerUpMachineSound", 2f);
		
		Invoke("DoBaronTaunt", 4f);
	}
	
	void DoPowerUpMachineSound(){
		EventManager.Instance.PostEvent("common/machine_on", EventAction.PlaySound, gameObject);
	}
	
	void DoBaronTaunt(){
		Messenger.Invoke(BaronVoiceSystem.MSG_SPAWN);
	}
}
