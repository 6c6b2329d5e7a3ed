using UnityEngine;

/// <summary>
/// Tracks score, combo multiplier and the displayed high score for one leaderboard; other scripts
/// drive it through Messenger events.
/// </summary>
public class ScoreData : MonoBehaviour {
	public int currentCombo;
	public int score;
	public int highscore;
	public GameLeaderboard leaderboardToSubmitTo;

	/// <summary>
	/// Lets the first Update push the stored high score to the readouts, after other listeners have
	/// registered.
	/// </summary>
	private bool initHighScore;
	
	//internal timer
	[HideInInspector]
	public float elapsedTime;

	private float lastTime;

	private int damageIndex;
	private bool _stopTimer;
	//static members
	public static int DOT_BASE_VALUE = 1;

	private bool _triggeredHighscoreSound;

	/// <summary>
	/// Must be on the same GameObject; CheckForHighscore and GameMode use it without a null check.
	/// </summary>
	private LeaderboardModel _model;
	public LeaderboardModel BoardModel { get {return _model;} }
	public GameType GameMode { get { return _model.gameTypeLeaderboard; } }

	// Use this for initialization
	void Awake () {
		_triggeredHighscoreSound = false;
		initHighScore = false;

		// get high score
		highscore = PlayerPrefs.GetInt("highscore" + leaderboardToSubmitTo);
		// search game environemnt to find leaderboard model attached to it.
		_model = gameObject.GetComponent<LeaderboardModel>();
	}
	
	// Use this for initialization
	void Start () {
		// Combo starts at 1 so the first AddToScore counts the base value once.
		currentCombo = 1;
		
		//start timer
		elapsedTime = 0;
		// Seeding here keeps the first Update delta near zero instead of the whole time since
		// startup.
		lastTime = Time.realtimeSinceStartup;
		
		//init internal timer variable
		_stopTimer = false;
		
	}

	void OnEnable() {
		Messenger<int>.AddListener("scoredata_addToScore", AddToScore);
		Messenger<int>.AddListener("scoredata_addCombo", AddToCombo); 
		Messenger.AddListener("PlayerRevived", OnPlayerRevive);
		Messenger.AddListener("PlayerCrashedAndBurned", OnCrashNBurn);
		Messenger<LeaderboardModel>.AddListener("onFinishedLoadingLeaderboard", OnLeaderboardLoaded);
	}

	void OnDisable() {
		Messenger<int>.RemoveListener("scoredata_addToScore", AddToScore);
		Messenger<int>.RemoveListener("scoredata_addCombo", AddToCombo);
		Messenger.RemoveListener("PlayerRevived", OnPlayerRevive);
		Messenger.RemoveListener("PlayerCrashedAndBurned", OnCrashNBurn);
		Messenger<LeaderboardModel>.RemoveListener("onFinishedLoadingLeaderboard", OnLeaderboardLoaded);
	}

	/// <summary>
	/// Crashing freezes elapsedTime until PlayerRevived clears the flag.
	/// </summary>
	void OnCrashNBurn () {
		_stopTimer = true;
	}

	void OnPlayerRevive () {
		_stopTimer = false;
	}
	
	/// <summary>
	/// Thresholds are checked once against the final score; the two combo awards need the combo
	/// inside a band, so 75 earns neither.
	/// </summary>
	public void OnEndGame() {
		if( score > 25000 )
		{
			AwardListener.UpdateAwardProgressWithDelta(AwardType.ScoreTwentyFiveThousand, 1);
		}
		if( score > 1000000 )
		{
			AwardListener.UpdateAwardProgressWithDelta(AwardType.MortScoreOneMil, 1);
		}


		        if ( score >= 250000 )
                {
                        AwardListener.UnlockAward(AwardType.DamnshamefulScoreThreshhold);
                }
                if ( score >= 2000000 )
                {
                        AwardListener.UnlockAward(AwardType.DiamondScoreTwoMill);
                }        
				if ( score >= 40000 )
                {
                        AwardListener.UnlockAward(AwardType.GlitchoidScoreForty);
                }
                 if ( currentCombo >= 60 && currentCombo <= 70)
                {
                        AwardListener.UnlockAward(AwardType.CalamityMobSixtyPoints);
                }
                if (currentCombo >= 100 && currentCombo <= 110)
                {
                        AwardListener.UnlockAward(AwardType.HealthInsuranceOneHundredCombo);
                }

		
		//communicate the final score 
		Messenger<int>.Invoke("scoredata_finalscore", score);
		
		// Final score is broadcast before submission so listeners see it even if submission fails.
		SocialGamingManager.SubmitScore(leaderboardToSubmitTo, score);		
	}

	/// <summary>
	/// Points are scaled by the combo: base 10 at combo 4 adds 40 to score and to each award's
	/// progress.
	/// </summary>
	public void AddToScore(int baseValue) {

		int value = baseValue * currentCombo;
		AwardListener.UpdateAwardProgressWithDelta(AwardType.PokarScorTenMil, value);
		AwardListener.UpdateAwardProgressWithDelta(AwardType.HoardScoreSevenFigures, value);
		AwardListener.UpdateAwardProgressWithDelta(AwardType.MortAbunScoreOneFiftyMil, value);
		AwardListener.UpdateAwardProgressWithDelta(AwardType.ToadScoreFourtyMil, value);
		
		// Score is an int; a large enough combo product can overflow and wrap negative.
		score += value;
		
		// Checked before broadcasting so the high score readout and score readout update in the
		// same call.
		CheckForHighscore();
		
		//communicate the change in value and formatting for that value we care to display
		Messenger<string>.Invoke("currentScore", commaNumber(score));
		
		Messenger<int>.Invoke("currentScore_int", score);

		if ( score >= 250000 )
		{
			AwardListener.UnlockAward(AwardType.DamnshamefulScoreThreshhold);
		}
		if ( score >= 2000000 )
		{
			AwardListener.UnlockAward(AwardType.DiamondScoreTwoMill);
		}	
		
	}

	/// <summary>
	/// Bonus points skip the combo multiplier and are not counted toward the ten-million award.
	/// </summary>
	public void AddBonusToScore(int bonus) {
		AwardListener.UpdateAwardProgressWithDelta(AwardType.HoardScoreSevenFigures, bonus);
		AwardListener.UpdateAwardProgressWithDelta(AwardType.MortAbunScoreOneFiftyMil, bonus);
		AwardListener.UpdateAwardProgressWithDelta(AwardType.ToadScoreFourtyMil, bonus);
	
		score += bonus;

		CheckForHighscore();
		
		//communicate the change in value and formatting for that value we care to display
		Messenger<string>.Invoke("currentScore", commaNumber(score));
		Messenger<int>.Invoke("currentScore_int", score);
	}

	/// <summary>
	/// Once passed, the target becomes the next leaderboard entry above, so highscore may end up
	/// larger than score; with no entry above it stays equal to score.
	/// </summary>
	void CheckForHighscore () {
		if( score > highscore ) {
			 highscore = score;

				ScoreEntry nextPerson = _model.GetNextHighestScoreToLocalPlayer(highscore);
				if (nextPerson != null) {
					// This value is what gets saved to PlayerPrefs, so the stored number can be a
					// leaderboard score rather than the player's own.
					highscore = (int)nextPerson.score;
					Messenger<string>.Invoke("setHighScoreName",nextPerson.displayName );
				}

				 // save it
				 PlayerPrefs.SetInt("highscore" + leaderboardToSubmitTo, highscore);
				
				//update the readouts
				Messenger<string>.Invoke("highscore", commaNumber(highscore));

				// Sound plays at most once per ScoreData lifetime, however many times the target
				// is beaten.
				if ( !_triggeredHighscoreSound ){
					Fabric.EventManager.Instance.PostEvent("ui/new_highscore", Fabric.EventAction.PlaySound, this.gameObject );
					_triggeredHighscoreSound = true;
				}
		}
	}
	
	/// <summary>
	/// Negative values lower the combo; nothing keeps it at 1 or above.
	/// </summary>
	public void AddToCombo(int comboValue) {
		currentCombo += comboValue;
		
		//communicate the change in value and formatting for that value we care to display
		Messenger<string>.Invoke("currentCombo", commaNumber(currentCombo));
	}

	/// <summary>
	/// Multiplies the combo: a factor of 0 makes every later AddToScore worth nothing.
	/// </summary>
	public void MultiplyCombo(int factor) {
		currentCombo *= factor;
		
		//communicate the change in value and formatting for that value we care to display
		Messenger<string>.Invoke("currentCombo", commaNumber(currentCombo));
	}


	// Update is called once per frame
	void Update () {

		if ( !initHighScore ){
			initHighScore = true;
			Messenger<string>.Invoke("highscore", commaNumber(highscore));
		}
		
		//IMPORTANT: Low Frame Rate Catchup
		if( !PauseManager.instance.isPaused  &&  !_stopTimer ) {
		
			// Uses realtime rather than scaled time, so slow frames or time scaling do not shrink
			// elapsedTime.
			elapsedTime += Time.realtimeSinceStartup  - lastTime;
			
		}
		
		// Updated even while paused or stopped, so the paused span is never added on resume.
		lastTime = Time.realtimeSinceStartup;
	}
	
	public string commaNumber(int number){
		return number.ToString("n0");
	}
	
	/// <summary>
	/// Every loaded leaderboard broadcasts this event; only our own model is handled.
	/// </summary>
	void OnLeaderboardLoaded (LeaderboardModel model) {
		// check if it's our model
		if (model == _model) {
			// YES! get the next highest score after a score we know is our max.
			ScoreEntry nextPerson = model.GetNextHighestScoreToLocalPlayer();
			if (nextPerson != null) {
				highscore = (int)nextPerson.score;
				// update highscores
				Messenger<string>.Invoke("highscore", commaNumber(highscore));
				Messenger<string>.Invoke("setHighScoreName",nextPerson.displayName );
			} else {
				// No one above the local player, so the target shown is zero.
				highscore = 0;
				Messenger<string>.Invoke("highscore", commaNumber(highscore));			
			}
		}
	}
}
