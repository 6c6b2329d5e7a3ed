/*
 * Every switchInterval seconds, hides all goals and lights a random subset, skipping the goal that
 * was lit last time. During a superball all goals are hidden and swapping pauses until it ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoalArray : MonoBehaviour {

	public float switchInterval;
	public int minGoals;
	public int maxGoals;

	public List<GameObject> goals;

	private float switchTimeLeft;

	private GameObject lastGoal;

	private bool _blockGoals;


	void OnEnable () { 
		Messenger.AddListener("SuperBallStarted", OnSuperBallStart);
		Messenger.AddListener("SuperBallEnded", OnSuperBallEnd);
	}
	
	void OnDisable () { 
		Messenger.RemoveListener("SuperBallStarted", OnSuperBallStart);
		Messenger.RemoveListener("SuperBallEnded", OnSuperBallEnd);
	}



	// Use this for initialization
	void Start () {
		_blockGoals = false;
		switchTimeLeft = switchInterval;
		foreach( GameObject goal in goals){
			goal.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		switchTimeLeft -= TimeManager.deltaTime;
		
		// The timer keeps running while swaps are blocked, so if the interval ran out during a
		// superball, the swap happens on the first frame after it ends.
		if ( switchTimeLeft <= 0 && !_blockGoals) {
			SwapGoals();
			switchTimeLeft = switchInterval;
		}
	}
	
	void SwapGoals() {
		foreach( GameObject goal in goals){
			goal.SetActive(false);
		}

		// The integer Random.Range excludes its maximum: minGoals 1 and maxGoals 3 light one or
		// two goals.
		int count = Random.Range(minGoals, maxGoals);

		List<GameObject> goalsClone = new List<GameObject>( goals );
		goalsClone.Remove(lastGoal);
		for( int i = 0; i < count; i++){
			int index = Random.Range(0, goalsClone.Count);
			GameObject randomGoal = goalsClone[index];
			goalsClone.RemoveAt(index);
			randomGoal.SetActive(true);
			// Only the last goal lit is remembered, so only one goal is excluded on the next swap.
			lastGoal = randomGoal;
		}
	}

	void OnSuperBallStart () {
		_blockGoals = true;
		foreach( GameObject goal in goals){
			goal.SetActive(false);
		}
	}
	void OnSuperBallEnd () {
		_blockGoals = false;
	}
}
