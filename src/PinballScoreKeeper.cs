/*
 * Turns score messages into score-data updates and floating point pop-outs, and counts baddie
 * kills. SCORE_ADD carries a value and a world position and produces both a score update and a
 * pop-out there; SCORE_ADD_NO_POP only updates the score. Other scripts read the static point
 * values when they send SCORE_ADD. BaddiesKilled is a static count that resets when this component
 * starts.
 */
using UnityEngine;

public class PinballScoreKeeper : MonoBehaviour {

	public static string SCORE_ADD = "PinballScoreAdd";
	public static string SCORE_ADD_NO_POP = "PinballScoreAddNoPopOut";
	public static string MSG_KILLEDBADDIE = "CountBaddieKill";
	
	
// Ordinary Baddie
	public static int pinBarrierValue = 200;
	
// Goal Baddie	
	public static int goalBaseValue = 200;
	
// Star Baddie	
	public static int starBeamKilLValue = 500; 
// Ball Power Ups	
	public static int hitBallWithArrowValue = 50;
// Wall Bonuses	
	public static int wallBallBonusValue = 1000;
// Combos	
	public static int perfectBonusValue = 1000;	
	public static int painChainBonusValue = 500;
	public static int steamRollerBonusValue = 1000;
	
	public GameObject pointPopOutPrefab;
	
	private static int _baddiesKilled;
	
	public static int BaddiesKilled{
		get{
			return _baddiesKilled;	
		}
	}
	
	// Use this for initialization
	void Start () {
		// The count is static, so it is zeroed here to keep it from carrying over from an earlier
		// instance.
		_baddiesKilled = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnEnable(){
		Messenger<int, Vector3>.AddListener(SCORE_ADD, OnScoreAdd);
		Messenger<int>.AddListener(SCORE_ADD_NO_POP, OnScoreAddNoPopOut);
		Messenger.AddListener(MSG_KILLEDBADDIE, OnBaddieKill);
	}
	
	void OnDisable(){
		Messenger.RemoveListener(MSG_KILLEDBADDIE, OnBaddieKill);
		Messenger<int>.RemoveListener(SCORE_ADD_NO_POP, OnScoreAddNoPopOut);
		Messenger<int, Vector3>.RemoveListener(SCORE_ADD, OnScoreAdd);
	}
	
	void OnScoreAddNoPopOut(int value){
		Messenger<int>.Invoke("scoredata_addToScore", value);
	}
	
	void OnScoreAdd(int value, Vector3 position){
		Messenger<int>.Invoke("scoredata_addToScore", value);
		CreatePopOut(position, value);
	}
	
	void OnBaddieKill(){
		_baddiesKilled++;
	}
	
	void CreatePopOut(Vector3 pos, int value){
		pos.z -= 1; //so that it shows in front
		GameObject scoreObj = Instantiate(pointPopOutPrefab, pos, Quaternion.identity) as GameObject;
		tk2dTextMesh text = scoreObj.GetComponent<tk2dTextMesh>();
		
		// The combiner's Start, which merges nearby pop-outs, runs after this method, so it sees
		// the pointValue set here.
		ScorePopOutCombiner combiner = scoreObj.GetComponent<ScorePopOutCombiner>();
		
		combiner.pointValue = value;
		
		text.text = value.ToString();
		
		tk2dTextMesh[] meshes = scoreObj.GetComponentsInChildren<tk2dTextMesh>();
		
		// GetComponentsInChildren also returns the root's own mesh, so every text mesh on the
		// pop-out shows the same number.
		foreach(tk2dTextMesh mesh in meshes){
			mesh.text = value.ToString();	
			mesh.Commit();
		}
		
		text.Commit();
		
		
	}
}
