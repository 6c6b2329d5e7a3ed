/*
 * When no enemies remain and the player is alive, spawns dudPrefab and shows the tutorial three
 * seconds later. The "dotBombDefeated" message then marks the tutorial complete and, a second
 * later, shows endTutorial and destroys this object.
 */
using UnityEngine;

public class EmptyArenaTrigger : MonoBehaviour
{
	public GameObject dudPrefab;
	public GameObject tutorial;
	public GameObject endTutorial;
	private bool _triggered;
	private PlayerControl _player;
	
	private void Awake(){
		Messenger.AddListener("dotBombDefeated", OnDefeatedBomb);
	}
	
	private void OnDestroy(){
		Messenger.RemoveListener("dotBombDefeated", OnDefeatedBomb);
	}
	
	// Use this for initialization
	void Start ()
	{
		_triggered = false;
		_player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		int numEnemies = CollisionResolver.Instance.allEnemies.Length;
		// _triggered makes this fire only once, even though Update keeps seeing zero enemies
		// afterwards.
		if(numEnemies == 0 && !_triggered && _player.IsAlive()){
			_triggered = true;
			Instantiate(dudPrefab);
			Invoke("TurnOnTut", 3f);
		}
	}
	
	private void OnDefeatedBomb(){
		PlayerPrefs.SetInt("tutcomplete", 1);
		Invoke("EndTut", 1f);
	}
	
	private void EndTut(){
		endTutorial.SetActive(true);
		Destroy(this.gameObject);
	}
	
	private void TurnOnTut(){
		tutorial.SetActive(true);
	}
}
