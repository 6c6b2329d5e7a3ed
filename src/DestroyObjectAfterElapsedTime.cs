/*
 * Destroys its game object after timeToLive seconds and restarts the countdown on each enable;
 * useRealTimescale picks Time.deltaTime over TimeManager.deltaTime.
 */
using UnityEngine;

[AddComponentMenu("SYVEVO/Utility/DestroyObjectAfterElapsedTime")]
public class DestroyObjectAfterElapsedTime : MonoBehaviour {
	public bool useRealTimescale = false;
	public float timeToLive = 1.0f;
	private float timeLeft = 0.0f;
	public void Start() {
		timeLeft = timeToLive;
	}
	
	void OnEnable(){
		timeLeft = timeToLive;
	}
	
	void Update() {			
		if(useRealTimescale){
			timeLeft -= Time.deltaTime;
		}else{
			timeLeft -= TimeManager.deltaTime;
		}
		if (timeLeft <= 0){
			Destroy(this.gameObject);
		}
	}
}
