/*
 * After an initial delay, spawns a random prefab from the current gate at a random point in the
 * rectangle between two markers, waiting that gate's spawnInterval between spawns. Each gate lasts
 * a set number of spawns before the spawner moves on, and it stays on the last gate once it gets
 * there. The whole spawner destroys itself when the player crashes.
 */
using UnityEngine;
using System.Collections.Generic;

public class BarrierSpawner : MonoBehaviour {

	public GameObject topLeftMarker;
	public GameObject bottomRightMarker;
	
	public List<BaddieGate> gates;
	public float delay;

	private float delayLeft;
	private float intervalLeft;
	private int enemiesLeft;
	private int currentGate;
	
	// Use this for initialization
	void Start () {
		currentGate = 0;
		delayLeft = delay;
		// Zero makes the first barrier appear on the first frame after the delay runs out.
		intervalLeft = 0;
		enemiesLeft = gates[currentGate].enemiesPerGate;
	}
	
	// Update is called once per frame
	void Update () {
		if ( delayLeft > 0 ) {
			delayLeft -= TimeManager.deltaTime;
		}

		if ( delayLeft <= 0 ) {
			UpdateSpawning();
		}
	}

	void UpdateSpawning()
	{
		intervalLeft -= TimeManager.deltaTime;
		
		if ( intervalLeft <= 0 ) {
			SpawnBarrier();
			
			UpdateGating();
			
			// This is read after UpdateGating, so the wait after a gate change already uses the
			// new gate's interval.
			intervalLeft = gates[currentGate].spawnInterval;
		}
	}
	
	void OnEnable () { 
		Messenger.AddListener("PlayerCrashedAndBurned", OnPlayerHit);
	}
	
	void OnDisable () { 
		Messenger.RemoveListener("PlayerCrashedAndBurned", OnPlayerHit);
	}
	
	void OnPlayerHit () {
		gameObject.SetActive(false);
		Destroy(gameObject); 
	}
	
	void SpawnBarrier() {
		Vector3 position = GetRandomPosition();
		
		GameObject prefab = gates[currentGate].GetRandomBaddie();
		
		GameObject clone = Instantiate(prefab) as GameObject;
		
		clone.transform.position = position;		
	}
	
	void UpdateGating()
	{
		enemiesLeft--;
		
		// The count runs past zero, so a gate with enemiesPerGate 6 spawns seven barriers (6 down
		// to -1) before the next gate.
		if ( enemiesLeft < 0 ) {
			currentGate++;
			currentGate = Mathf.Clamp(currentGate, 0, gates.Count - 1);
			
			enemiesLeft = gates[currentGate].enemiesPerGate;
			
		}
	}
	
	Vector3 GetRandomPosition() {
		Vector3 topLeft = topLeftMarker.transform.position;
		Vector3 bottomRight = bottomRightMarker.transform.position;
		
		float x = Random.Range(topLeft.x, bottomRight.x);
		float y = Random.Range(bottomRight.y, topLeft.y);
		
		return new Vector3(x, y, 0);
	}
	[System.Serializable]
	public class BaddieGate {
		public List<GameObject> baddies;
		public int spawnInterval;
		public int enemiesPerGate = 6;
		
		public GameObject GetRandomBaddie() {
			return baddies[Random.Range(0,baddies.Count)];
		}
	}	
}
