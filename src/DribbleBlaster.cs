using UnityEngine;

/// <summary>
/// Trigger on a blaster that kills pin barriers, scores them and feeds the combo chain.
/// </summary>
public class DribbleBlaster : MonoBehaviour {

	public GameObject deathPrefab;
	[HideInInspector]
	public Quaternion deathRotation;

	/// <summary>
	/// Counts kills for this blaster's whole life; only the first one uses the single-blast combo
	/// name.
	/// </summary>
	private int kills;

	public string blastComboName;
	public string multiBlastComboName;

	// Use this for initialization
	void Start () {
		kills = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter ( Collider other ) {
		if ( other.gameObject.CompareTag("pinbarrier") ) {
			
			PinBarrier barrier = other.gameObject.GetComponent<PinBarrier>();
			
			//Instantiate deathPrefab - remove from scripts then
			Instantiate(deathPrefab, other.gameObject.transform.position, deathPrefab.transform.rotation * deathRotation );
			
			//Score some points for killing
			Messenger<int, Vector3>.Invoke( PinballScoreKeeper.SCORE_ADD, PinballScoreKeeper.starBeamKilLValue,  other.gameObject.transform.position  );
			
			//OnDeath kind of message to listens who might encourage persistant or temporary changes to the game
			Messenger.Invoke(PinballScoreKeeper.MSG_KILLEDBADDIE);
			
			//awesome effect for the player's eyes (and ears)
			barrier.Kill();
			
			kills++;

			// awards
			AwardListener.UpdateAwardProgressWithDelta(AwardType.PlasmicBlasterKillStarbeam, 1);
			
			Messenger.Invoke("Starbeamkill");

			Messenger<Vector3>.Invoke("CreateShockwave", other.gameObject.transform.position);
			
			// Second and later kills all add the multi-blast link.
			if ( kills == 1 ){
				ComboMonitor.Instance.AddLink( new ComboChainLink( blastComboName  ) );
			} else {
				ComboMonitor.Instance.AddLink( new ComboChainLink( multiBlastComboName  ) );
			}
		}				
	}
}
