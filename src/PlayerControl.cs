/*
 * Drives the player ship from the device accelerometer, or from the mouse in the Windows editor,
 * and runs its crash, revive and death sequence. BuildCalibration turns a stored holding position
 * into the quaternion that each tilt reading is multiplied by, and the recalibrate event rebuilds
 * it. Each Update either moves and clamps a live ship inside the world boundary or advances a
 * crash started by CrashAndBurn. A steerable crash ends on the revival target, where a bullseye
 * calls Revive and anything else calls KillPlayer; a plain crash waits out crashTimeLeft and then
 * calls KillPlayer.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour
{
    /// <summary>
    /// Scales both each tilt step and lastHeading; UpdateTiltMovement applies only half of each
    /// step.
    /// </summary>
    public float playerSpeed = 40;
    /// <summary>
    /// Speed at the start of a steerable crash; UpdateCrashingMovement lowers it linearly to 0 as
    /// crashTimeLeft runs out.
    /// </summary>
    public float crashSpeed = 10;
    /// <summary>
    /// Distance kept between the ship's centre and every boundary edge by CapMovement and
    /// BounceMovement.
    /// </summary>
    public float playerRadius = 1;
    /// <summary>
    /// Compared with 1000 times the squared frame displacement, so 0.05 treats moves shorter than
    /// about 0.0071 units as standing still.
    /// </summary>
    public float tiltDeadZone = 0.05f;
    public float gravityWellRadius = 0.4f;
    public float sonarPingTriggerTime = 2f;
    public float coastingFriction = 0.98f;
    public float gravityPullStrength = 5f;
    public float invincibleTime = 2;
    public float crashSteeringControl = 0.2f;
	
	/// <summary>
	/// When off, every crash is the short, non-steerable kind with no revival target.
	/// </summary>
	public bool revivalEnabled = true;
	
    public GameObject playeDeathPrefab;
	public GameObject smokePrefab;
    public GameObject tiltTargetReticlePrefab;
    public GameObject endGameTargetPrefab;
    public string crashHitEventName = string.Empty;
	
	public int totalWits = 0;

    [HideInInspector]
    public bool isInDeadZone = false;
    [HideInInspector]
    public PlayerState playerState = PlayerState.Active;
    [HideInInspector]
    public float currentDesiredRotation = 0;
	public float crashTime;
	
    [HideInInspector]
    public float crashTimeLeft; //this is set by crash function

    public bool waitingOnCountDown = false;
	
    [HideInInspector]
    public Vector3 lastHeading = Vector3.zero;
    

	private float invincibleTimeLeft;

    private float crashingRotation;
    /// <summary>
    /// Revivals so far; more of them shorten later crashes and make later targets call
    /// Show30Percent.
    /// </summary>
    private int _revives = 0;
    private WorldBoundary boundary;
    private GameObject smoke;

    private Vector3 _planeAxisX;
    private Vector3 _planeAxisY;
    private Quaternion _axis;
    private Vector3 _lastPosition;
    private bool crouched;

    private float currentCrashSpeed;
    private RevivalTarget _endGameTarget;

    public bool Crouched
    {
        get { return crouched; }
    }

	// Use this for initialization
	void Start ()
    {
        _revives = 0;
		crouched = false;
        playerState = PlayerState.Active;
        boundary = GameObject.FindGameObjectWithTag("worldBounds").GetComponent<WorldBoundary>();
        BuildCalibration();
	}

    void OnEnable()
    {
        Messenger.AddListener("recalibrate", this.BuildCalibration);
    }

    void OnDisable()
    {
        Messenger.RemoveListener("recalibrate", this.BuildCalibration);
    }

    void OnDestroy()
    {
        Messenger.Invoke("RemovedPlayer");
    }

    public void BuildCalibration()
    {
        Vector3 axis = GetCalibrationAxis();

        //BASE AXIS is ( -.63, 0, .92)
        Quaternion accelAxis = new Quaternion(-axis.x, -axis.y, -axis.z, 0);
        // As pure quaternions, the negated axis times (0, 0, -1). The regular axis (-0.63, 0,
        // 0.92) gives _axis (0, 0.63, 0, -0.92). A raw reading of (0, -0.63, -0.92) then
        // multiplies out to zero x and y, so that pose is the rest position.
        _axis = accelAxis * new Quaternion(0, 0, -1, 0);

        _planeAxisX = new Vector3(1, 0, 0);
        _planeAxisY = new Vector3(0, 1, 0);
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(this.gameObject.transform.position, playerRadius);
        Gizmos.color = Color.cyan;
        Gizmos.DrawWireSphere(this.gameObject.transform.position, gravityWellRadius);
    }
	
	// Update is called once per frame
	void Update ()
    {
        // dont update on tilt controls while waiting on countdown
        if (waitingOnCountDown)
            return;
        if (TimeManager.isPaused)
            return;
        if (IsAlive() == true)
        {
            //Handle the invincibliity of the player
            if(playerState == PlayerState.Invincible)
            {
                invincibleTimeLeft -= TimeManager.deltaTime;
                if(invincibleTimeLeft < 0)
                {
                    playerState = PlayerState.Active;
                }
            }
            // Move first and clamp second, so a step past an edge never leaves the ship outside
            // the boundary.
            UpdateTiltMovement();
            CapMovement();
        }
        else if (playerState == PlayerState.Crashing)
        {
            // With revival on, no boss alive and a revival target made at the crash, the crash is
            // steerable towards that target. Otherwise the ship only waits out crashTimeLeft.
            if(revivalEnabled == true && BossSpawnHandler.BOSS_COUNT == 0 && _endGameTarget != null)
            {
                // Runs after the step, so a crash that leaves the boundary is pushed back and its
                // heading mirrored.
                UpdateCrashingMovement();
                BounceMovement();
            }
            else
            {
                // Also reached when a boss spawns mid-crash, because the condition above is
                // rechecked every frame. This countdown uses Time.deltaTime, not
                // TimeManager.deltaTime.
                crashTimeLeft -= Time.deltaTime;
                if(crashTimeLeft <= 0)
                {
                    KillPlayer();
                }
            }
        }

        UpdateControls();
	}
	
    public bool IsAlive()
    {
        return playerState == PlayerState.Active || playerState == PlayerState.Invincible; 
    }

    public bool IsKillable()
    {
        return playerState == PlayerState.Active;
    }

	void UpdateControls()
	{
		if ( Input.touchCount >= 1)
		{
			crouched = true;
		}
		else
		{
			crouched = false;
		}
			
	}

    void CapMovement()
    {
        // Clamps the centre so the playerRadius circle stays inside. With Left -10 and radius 1, x
        // -9.5 becomes -9. If the boundary is narrower than two radii, the Right clamp, checked
        // second, wins.
        Vector3 currentPosition = this.gameObject.transform.position;

        if (currentPosition.x - playerRadius < boundary.Left)
        {
            currentPosition.x = boundary.Left + playerRadius;
        }
        if (currentPosition.x + playerRadius > boundary.Right)
        {
            currentPosition.x = boundary.Right - playerRadius;
        }
        if (currentPosition.y + playerRadius > boundary.Top)
        {
            currentPosition.y = boundary.Top - playerRadius;
        }
        if (currentPosition.y - playerRadius < boundary.Bottom)
        {
            currentPosition.y = boundary.Bottom + playerRadius;
        }

        this.gameObject.transform.position = currentPosition;
    }

    void BounceMovement()
    {
        Vector3 currentPosition = this.gameObject.transform.position;
        Vector3 dir = Vector3.one;
        float radius = playerRadius;
        bool hit = false;
        if (currentPosition.x - radius < boundary.Left)
        {
            hit = true;
            dir.x = -1;
            currentPosition.x = boundary.Left + radius;
        }
        if (currentPosition.x + radius > boundary.Right)
        {
            hit = true;
            dir.x = -1;
            currentPosition.x = boundary.Right - radius;
        }
        if (currentPosition.y + radius > boundary.Top)
        {
            hit = true;
            dir.y = -1;
            currentPosition.y = boundary.Top - radius;
        }
        if (currentPosition.y - radius < boundary.Bottom)
        {
            hit = true;
            dir.y = -1;
            currentPosition.y = boundary.Bottom + radius;
        }

        if (hit)
        {
            // Mirror the axis that was hit and keep the speed: heading (3, 4) at the right edge
            // becomes (-3, 4), still of length 5; a corner flips both components.
            float mag = lastHeading.magnitude;
            lastHeading.x *= dir.x;
            lastHeading.y *= dir.y;
            lastHeading.z = 0;
            lastHeading.Normalize();
            if (lastHeading.sqrMagnitude <= float.Epsilon)
            {
                lastHeading = Random.onUnitSphere;
                lastHeading.z = 0;
                lastHeading.Normalize();
            }
            lastHeading *= mag;

            this.gameObject.transform.position = currentPosition;
            Fabric.EventManager.Instance.PostEvent(crashHitEventName, Fabric.EventAction.PlaySound, this.gameObject);
        }
    }
	
	void UpdateTiltMovement()
	{
		// Swap and negate the device axes, so raw (1, 0, z) becomes (0, 1, z) and raw (0, 1, z)
		// becomes (-1, 0, z).
		Vector3 acceleration = Input.acceleration;
        acceleration.x = -Input.acceleration.y;
        acceleration.y = Input.acceleration.x;
        // A pure quaternion (w 0) so a Hamilton product with _axis can be taken; only the xyz of
        // the result are used.
        Quaternion inputQuaternion = new Quaternion(acceleration.x, acceleration.y, acceleration.z, 0.0f);
        Quaternion worldTilt = inputQuaternion * _axis;

        Vector3 currentDir = new Vector3(worldTilt.x, worldTilt.y, worldTilt.z);
        Vector3 normalDir = new Vector3(0, 0, -1);
        Vector3 planarComponent = currentDir - normalDir * Vector3.Dot(currentDir, normalDir);

        currentDir.x = Vector3.Dot(_planeAxisX, planarComponent);
        currentDir.y = Vector3.Dot(_planeAxisY, planarComponent);
        currentDir.z = 0;

        Vector3 headingDir = new Vector3(0, 0, 0);
        // Turn 90 degrees counter-clockwise: (x, y) becomes (-y, x). Lying flat with the regular
        // axis, the reading (0, 0, -1) gives (0.63, 0) above and heading (0, 0.63) here, so the
        // ship drifts upward.
        headingDir.x = -currentDir.y;
        headingDir.y = currentDir.x;
        headingDir.z = 0;

        // apply asymmetric tilt sensitivity to the heading direction
        float xFactor = 1.0f;
        float yFactor = 1.0f;

        float tiltSensitivity = TiltSensitivitySetting.GetTiltSetting();
            
        // Each axis factor is one plus its adjust times the stored sensitivity; a sensitivity of 0
        // leaves the heading as it is.
        xFactor += 1.0f * TiltSensitivitySetting.xAdjust * tiltSensitivity;
        yFactor += 1.0f * TiltSensitivitySetting.yAdjust * tiltSensitivity;

        headingDir.x *= xFactor;
        headingDir.y *= yFactor;                

        // Speed 40, heading (0, 0.63) and a 0.02 second frame give (0, 0.504), and the ship moves
        // half of that, 0.252.
        currentDir = headingDir * playerSpeed * TimeManager.deltaTime;

        // In the Windows editor the ship heads toward the mouse instead, at full speed, with the
        // unit direction as its heading.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            Vector3 mousePositionRelativeToWorld = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            currentDir = mousePositionRelativeToWorld - this.gameObject.transform.position;
            currentDir.Normalize();
            headingDir = currentDir;
            currentDir *= playerSpeed * TimeManager.deltaTime;
        }

        lastHeading = headingDir * playerSpeed;
        lastHeading.z = 0;

        Vector3 finalPosition = this.gameObject.transform.position;
        finalPosition += currentDir * 0.5f;
        finalPosition.z = 0;

        Vector3 originalPosition = this.gameObject.transform.position;

        this.gameObject.transform.position = finalPosition;
        Vector3 location_diff = finalPosition - originalPosition;
        AdjustRotation(location_diff);
        
	}

    void AdjustRotation(Vector3 diff)
    {
        if (InTiltDeadZone(diff, tiltDeadZone) == false)
        {
            isInDeadZone = false;
            // Travel angle in degrees about z, so a step of (0, 1) gives 90; each call closes 20
            // percent of the remaining turn.
            currentDesiredRotation = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
            Quaternion relativeHeading = Quaternion.AngleAxis(currentDesiredRotation, new Vector3(0, 0, 1));
            this.gameObject.transform.localRotation = Quaternion.Slerp(this.gameObject.transform.localRotation,
                                                                   relativeHeading, 0.2f);
        }
        else
        {
            isInDeadZone = true;
        }
    }
	
    void UpdateCrashingMovement()
    {

        Vector3 steeringVector = GetSteeringVector();
        // Captured before currentCrashSpeed is recomputed, so the first crashing frame moves at
        // the full crashSpeed.
        float currentScaler = currentCrashSpeed;
        // Tilt steering changes only the direction, because the sum is renormalised and then
        // scaled by the captured speed.
        lastHeading += steeringVector * crashSteeringControl;
        lastHeading.Normalize();
        lastHeading *= currentScaler;
        // crashTime 4 with no revives, 1 second left and crashSpeed 10 give t 0.75 and a speed of
        // 2.5.
        currentCrashSpeed = Mathf.Lerp(crashSpeed, 0, 1 - (crashTimeLeft / (GetCrashTime())));
        this.gameObject.transform.position += lastHeading * TimeManager.deltaTime * 0.5f;

        crashingRotation += 360 * TimeManager.deltaTime;
        Quaternion desiredRotation = Quaternion.AngleAxis(crashingRotation, Vector3.forward);
        this.gameObject.transform.localRotation = Quaternion.Slerp(this.gameObject.transform.localRotation,
                                               desiredRotation, 0.5f);

        crashTimeLeft -= TimeManager.deltaTime;
        // When time runs out, where the ship lies on the revival target decides between revival
        // and game over.
        if (crashTimeLeft <= 0)
        {
            

            if (_endGameTarget.HitBullseye(this.gameObject))
            {
                Fabric.EventManager.Instance.PostEvent("common/player/hit_bullseye_revive", Fabric.EventAction.PlaySound, this.gameObject);
                _endGameTarget.ShowReviveSequence();
                Revive();
            }
            else
            {
                Fabric.EventManager.Instance.PostEvent("common/player/hit_target_bonus", Fabric.EventAction.PlaySound, this.gameObject);

                // hit the target but not the bullseye
                if (_endGameTarget.AddBonus(this.gameObject))
                {
                    if (_endGameTarget.Hit30PercentBullseye(this.gameObject))
                    {
                        // got an award
                        AwardListener.UnlockAward(AwardType.ThirtyPercentBullseye);
                    }
                }

                _endGameTarget.ShowBonusSequence();
                KillPlayer();
            }
        }
    }

    private void KillPlayer()
    {
        Camera.main.GetComponent<CameraShakeEffects>().ShakeCamera(0.1f, 0.5f);
        Camera.main.GetComponent<CameraWhiteFlash>().FlashWhite(0.8f);

        // The death effect spawns at the current position before deactivation. Deactivating runs
        // OnDisable, which drops the recalibrate listener, and stops Update.
        GameObject newObj = Instantiate(playeDeathPrefab) as GameObject;
        newObj.transform.position = this.gameObject.transform.position;
        this.gameObject.SetActive(false);
    	if (smoke != null) {
    		Destroy(smoke);
    	}

        GameObject.FindGameObjectWithTag("GameController").GetComponent<GameFlowControl>().EndGame();
        Messenger.Invoke("PlayerDied");
    }

    Vector3 GetSteeringVector()
    {
        // Same tilt mapping as UpdateTiltMovement but without the sensitivity factors;
        // crashSteeringControl weights the result.
        Vector3 acceleration = Input.acceleration;
        acceleration.x = -Input.acceleration.y;
        acceleration.y = Input.acceleration.x;
        Quaternion inputQuaternion = new Quaternion(acceleration.x, acceleration.y, acceleration.z, 0.0f);
        Quaternion worldTilt = inputQuaternion * _axis;

        Vector3 currentDir = new Vector3(worldTilt.x, worldTilt.y, worldTilt.z);
        Vector3 normalDir = new Vector3(0, 0, -1);
        Vector3 planarComponent = currentDir - normalDir * Vector3.Dot(currentDir, normalDir);

        currentDir.x = Vector3.Dot(_planeAxisX, planarComponent);
        currentDir.y = Vector3.Dot(_planeAxisY, planarComponent);
        currentDir.z = 0;

        Vector3 headingDir = new Vector3(0, 0, 0);
        headingDir.x = -currentDir.y;
        headingDir.y = currentDir.x;
        headingDir.z = 0;

        currentDir = headingDir * playerSpeed * TimeManager.deltaTime;
        return currentDir;
    }

    void UpdateCoasting()
    {
        this.gameObject.transform.position += lastHeading * TimeManager.deltaTime * 0.5f;
        AdjustRotation(lastHeading);
        lastHeading *= TimeManager.instance.GetGeometricScalar(coastingFriction);
    }

    public void CrashAndBurn()
    {
		
        Fabric.EventManager.Instance.PostEvent("common/player/hit_enemy", Fabric.EventAction.PlaySound, this.gameObject);
        Messenger.Invoke("PlayerCrashedAndBurned");

        MaceWeapon.CleanUpAllMaces();
        BrimstoneRoller.CleanUpAllBrimstones();
		
		if(revivalEnabled == true && BossSpawnHandler.BOSS_COUNT == 0)
		{
	        playerState = PlayerState.Crashing;
	        crashTimeLeft = GetCrashTime();
	        // The spin starts from the current travel angle.
	        crashingRotation = Mathf.Atan2(lastHeading.y, lastHeading.x) * Mathf.Rad2Deg;
	        
			smoke = Instantiate(smokePrefab, this.gameObject.transform.position, Quaternion.identity) as GameObject;
			// Parented so the smoke follows the sliding ship until KillPlayer or Revive destroys
			// it.
			smoke.transform.parent = this.gameObject.transform;

	        FreezeFrameScript.FreezeGame(1.0f);
            Camera.main.GetComponent<CameraWhiteFlash>().FlashWhite(0.8f);

            // Reset here, because an earlier crash left the speed near 0.
            currentCrashSpeed = crashSpeed;
            Instantiate(tiltTargetReticlePrefab, this.gameObject.transform.position, Quaternion.identity);
            // Placed at a random point inside the boundary, for the ship to be steered onto before
            // crashTimeLeft ends.
            _endGameTarget = (Instantiate(endGameTargetPrefab, boundary.GetRandomPositionInBoundary(),
                                          Quaternion.identity) as GameObject).GetComponent<RevivalTarget>();
            if(_revives >= 1)
            {
                _endGameTarget.Show30Percent();
            }

            GameObject.FindGameObjectWithTag("GameController").GetComponent<GameFlowControl>().OnPlayerCrash();
            SocialGamingManager.logEvent("die_to_dots", false);
		}
		else
		{
            Camera.main.GetComponent<CameraWhiteFlash>().FlashWhite(0.8f);

            // Non-revivable crashes last 1 second with a boss alive and 0.3 seconds otherwise. The
            // null target keeps Update on the plain countdown branch.
            crashTimeLeft = 1.0f;
            playerState = PlayerState.Crashing;
            _endGameTarget = null;
            FreezeFrameScript.FreezeGame(1.0f);

            if (BossSpawnHandler.BOSS_COUNT > 0)
            {
                SocialGamingManager.logEvent("die_to_boss", false);
            }
            else
            {
                crashTimeLeft = 0.3f;
                GameObject.FindGameObjectWithTag("GameController").GetComponent<GameFlowControl>().OnPlayerCrash();
                SocialGamingManager.logEvent("die_to_dots", false);
            }
        }
    }
    
    float GetCrashTime()
    {
        // Crash time divided by the revive count, with 0 treated as 1: crashTime 6 gives 6, 6, 3
        // and 2 after 0, 1, 2 and 3 revives.
        float d = _revives;

        if (d == 0)
        {
            d = 1.0f;
        }

        return crashTime / d;
    }

    public void Revive()
    {
        Camera.main.GetComponent<CameraWhiteFlash>().FlashWhite(0.8f);
        Camera.main.GetComponent<CameraShakeEffects>().ShakeCamera(0.1f, 0.5f);

        FreezeFrameScript.FreezeGame(2.4f);
        // Set before MakeInvincible, because that call returns early unless the player counts as
        // alive, and a crashing player does not.
        playerState = PlayerState.Invincible;
        MakeInvincible(invincibleTime);
        Destroy(smoke);

        GameObject.FindGameObjectWithTag("GameController").GetComponent<GameFlowControl>().OnPlayerRevive();
        _revives++;
        Messenger.Invoke("PlayerRevived");
    }

    public void MakeInvincible(float time)
    {
        // Does nothing while crashing, so it cannot cut a crash short.
        if (IsAlive() == false)
            return;

        playerState = PlayerState.Invincible;
        invincibleTimeLeft = time;
		
    }

    public static bool InTiltDeadZone(Vector3 diff, float deadZone)
    {
        // Compares 1000 times the squared length with the threshold, so no square root is needed.
        // With 0.05, a 0.005 step (0.025) is inside and a 0.01 step (0.1) is not.
        return diff.sqrMagnitude * 1000 <= deadZone;
    }

    public static Vector3 GetCalibrationAxis()
    {
        string positionPref = PlayerPrefs.GetString("positionPreference", "regular");
        Vector3 axis = Vector3.zero;
        if (positionPref == "regular")
        {
            axis = new Vector3(-.63f, 0, .92f);
        }
        else if (positionPref == "topdown")
        {
            axis = new Vector3(-.05f, 0, 1.12f);
        }
        else if (positionPref == "custom")
        {
            float customX = PlayerPrefs.GetFloat("customX", -.63f );
            float customY = PlayerPrefs.GetFloat("customY", 0);
            float customZ = PlayerPrefs.GetFloat("customZ", .92f );

            axis = new Vector3(customX, customY, customZ);
        }

        // Any other stored string returns zero, which makes _axis zero, so tilt no longer moves
        // the ship.
        return axis;
    }
}
