using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays Baron voice taunts on messages, one AudioSource, no overlap for combo, super ball and
/// crowd lines.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class BaronVoiceSystem : MonoBehaviour {
	
	//taunts on respawning
	public List<AudioClip> deathTaunts;

	public List<AudioClip> startTaunts;

	public List<AudioClip> comboTaunts;

	public List<AudioClip> superballTaunts;

	public List<AudioClip> crowdTaunts;



	private AudioSource _source;

	private int _kills;
	/// <summary>
	/// Kill counts between combo taunts; index stops at the last entry, so after the third taunt
	/// one plays every 10th kill.
	/// </summary>
	private int [] _killMargin;
	private int _killIndex;
	private bool _crowdPlayed;

	//taunt repetition protection
	private List<AudioClip>	_comboTaunts;
	private List<AudioClip>	_superballTaunts;
	private List<AudioClip>	_crowdTaunts;

	public static string MSG_SPAWN = "BaronSpawn";
	public static string MSG_DEATH = "BaronDeath";
	public static string MSG_COMBO = "BaronCombo";
	public static string MSG_SUPERBALL = "BaronSuperball";
	public static string MSG_CROWD = "BaronCrowd";
	public static string MSG_KILL = "BaronKillBaddie";
	
	void OnEnable () {
		Messenger.AddListener(MSG_SPAWN, PlayStartTaunt);
		Messenger.AddListener(MSG_DEATH, PlayDeathTaunt);
		Messenger.AddListener(MSG_COMBO, PlayKillTaunt);
		Messenger.AddListener(MSG_SUPERBALL, PlaySuperballTaunt);
		Messenger.AddListener(MSG_CROWD, PlayCrowdTaunt);
		Messenger.AddListener(MSG_KILL, PlayKillTaunt);
	}
	void OnDisable () {
		Messenger.RemoveListener(MSG_SPAWN, PlayStartTaunt);
		Messenger.RemoveListener(MSG_DEATH, PlayDeathTaunt);
		Messenger.RemoveListener(MSG_COMBO, PlayKillTaunt);
		Messenger.RemoveListener(MSG_SUPERBALL, PlaySuperballTaunt);
		Messenger.RemoveListener(MSG_CROWD, PlayCrowdTaunt);
		Messenger.RemoveListener(MSG_KILL, PlayKillTaunt);
	}

	// Use this for initialization
	void Start () {
		//for the great workaround
		_kills = 0;
		// Modulo uses the running total: taunts at kills 3, 6, 22, then multiples of 10 when not
		// already talking.
		_killMargin = new int [] { 3, 6, 11, 10 }; //we'll be adding numbers as we go, we're rolling -
		_killIndex = 0;
		_crowdPlayed = false;
		 
		// - and so the workaround begins
		//have to clone the taunt lists to restrict repetition
		_comboTaunts = new List<AudioClip>( comboTaunts );
		_superballTaunts = new List<AudioClip>( superballTaunts );
		_crowdTaunts = new List<AudioClip>( crowdTaunts );

		GameUtils.Shuffle<AudioClip>(_comboTaunts);
		GameUtils.Shuffle<AudioClip>(_superballTaunts);
		GameUtils.Shuffle<AudioClip>(_crowdTaunts);
		
		//set up local settings
		_source = GetComponent<AudioSource>();
		// Volume is read once here; later settings changes do not reach this source.
		_source.volume = AudioVolumeSetup.GetSFXVolume();

	}
	

	
	void PlayStartTaunt () {
		// Start and death lists must not be empty; they play even over a taunt already running.
		_source.clip = startTaunts[Random.Range(0,startTaunts.Count)];
		_source.Play();

	}
	void PlayDeathTaunt () {
		_source.clip = deathTaunts[Random.Range(0,deathTaunts.Count)];
		_source.Play();
	}
	/// <summary>
	/// Both combo and baddie-kill messages land here and share one kill count.
	/// </summary>
	void PlayKillTaunt () {
		_kills++;
		//also manage in the margin taunt - triggers depending on how many kills
		if (	 !IsPlayingTaunt() && 
				_kills % GetMargin () == 0 	//if q kills and r kills take place 
			) {
			UpMargin();
			//on kill, play this taunt
			_source.clip = GetClip(_comboTaunts, comboTaunts);
			_source.Play();
		}
	}
	//margin patter without muscle
	int GetMargin () {
		return _killMargin[_killIndex];
	}
	void UpMargin () {
		//step up the margin
		_killIndex++;
		//confirm the margin index is still in play to avoid breaking the game
		if ( _killIndex >= _killMargin.Length ){
			_killIndex = _killMargin.Length-1;
		}
	}

	
	void PlaySuperballTaunt () {
		if (!IsPlayingTaunt()) {
			_source.clip = GetClip(_superballTaunts, superballTaunts);
			_source.Play();
		}
	}
	void PlayCrowdTaunt () {
		// Crowd taunt plays at most once per instance.
		if ( !IsPlayingTaunt() && !_crowdPlayed  ){
			_crowdPlayed = true;
			_source.clip = GetClip(_crowdTaunts, crowdTaunts);
			_source.Play();			
		}
	}
	private bool IsPlayingTaunt () {
		return _source.isPlaying;
	}

	/// <summary>
	/// Takes the top card; when the deck empties it is refilled from the bank and reshuffled.
	/// </summary>
	AudioClip GetClip( List<AudioClip> deck, List<AudioClip> bank) {

		//get me a clip
		AudioClip clip = deck[0]; 

		//quit that sound from the deck
		deck.Remove( clip );

		//if they deck is out, - shuffle new cards in the deck
		if ( deck.Count == 0 ) {
			deck.AddRange( bank );
			GameUtils.Shuffle<AudioClip>(deck);
		}

		//play the next card
		return clip;
	}




}
