/*
 * Scores multi-kills made within killTimeGap of each other, and marks superball kills with a
 * shockwave and a combo link. Each "KilledBarrier" restarts the countdown and raises the kill
 * count. Update counts down with TimeManager.deltaTime and, once it reaches zero, resets both the
 * count and the doubling bonus.
 */
using UnityEngine;

public class SoccerBallComboMonitor : MonoBehaviour {
	public float killTimeGap;
	public string doubleKillName;
	public string tripleKillName;
	public string multiKillName;
	public string superballName;
	
	private int _kills;
	private float _timeToKillLeft;
	
	private int _killValue;
	
	private SoccerBall _ball;
	
	void Start(){
		_ball = GetComponent<SoccerBall>();
		_killValue = 200;
	}
	
	void Update () {
		_timeToKillLeft -= TimeManager.deltaTime;
		// The countdown rests at zero between kills, so this reset also runs on every idle frame.
		if(_timeToKillLeft <= 0){
			_timeToKillLeft = 0;
			ClearMultiKillCombo();
		}
	}
	
	void OnEnable(){
		Messenger<PinBarrier>.AddListener("KilledBarrier", OnBarrierKill);
		Messenger<PinBarrier>.AddListener("KilledBarrierViaSuperball", OnBarrierKillViaSuperball);
	}
	
	void OnDisable(){
		Messenger<PinBarrier>.RemoveListener("KilledBarrierViaSuperball", OnBarrierKillViaSuperball);
		Messenger<PinBarrier>.RemoveListener("KilledBarrier", OnBarrierKill);
	}
	
	void OnBarrierKillViaSuperball(PinBarrier barrier){
		
		Messenger<Vector3>.Invoke("CreateShockwave", barrier.gameObject.transform.position);
		
		ComboMonitor.Instance.AddLink( new ComboChainLink(superballName));
	}
	
	void OnBarrierKill(PinBarrier barrier){
		
		_timeToKillLeft = killTimeGap;
		_kills++;
		
		Vector3 pos = this.transform.position;
		// The first kill only starts the count. From the second kill on, each kill pays _killValue
		// and then doubles it, giving 200, 400, 800 and so on until the countdown expires.
		if(_kills == 2){
			
			Messenger<int, Vector3>.Invoke(PinballScoreKeeper.SCORE_ADD, _killValue, barrier.gameObject.transform.position);
			_killValue *= 2;
			Messenger<Vector3>.Invoke("CreateShockwave", pos);
			ComboMonitor.Instance.AddLink(new ComboChainLink(doubleKillName));
			
			if(!_ball.InPlowMode()){
				AwardListener.UnlockAward((int)Awards.DoubleDestruction);
			}
			
		} else if(_kills == 3){
			
			Messenger<int, Vector3>.Invoke(PinballScoreKeeper.SCORE_ADD, _killValue, barrier.gameObject.transform.position);
			_killValue *= 2;
			Messenger<Vector3>.Invoke("CreateShockwave", pos);
			ComboMonitor.Instance.AddLink(new ComboChainLink(tripleKillName));
		} else if(_kills > 3){
			
			Messenger<int, Vector3>.Invoke(PinballScoreKeeper.SCORE_ADD, _killValue, barrier.gameObject.transform.position);
			_killValue *= 2;
			Messenger<Vector3>.Invoke("CreateShockwave", pos);
			ComboMonitor.Instance.AddLink(new ComboChainLink(multiKillName));
		
			if(!_ball.InPlowMode()){
				AwardListener.UnlockAward((int)Awards.Annihilation);
			}
		}
	}
	
	void ClearMultiKillCombo(){
		_kills = 0;
		_killValue = 200;
	}
}
