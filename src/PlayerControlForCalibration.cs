/*
 * Moves the ship by device tilt inside the boundary tagged worldBoundsCalibration, with the same
 * calibration quaternion and tilt mapping as PlayerControl. Every step is timed by an
 * IndependentTimeScale component that Start adds to this object. Update only moves, clamps and
 * reads touches. There is no pause check, invincibility countdown or crash handling, and nothing
 * in this class moves playerState away from Active. The recalibrate event rebuilds the axis, so a
 * newly chosen holding position takes effect at once.
 */
using UnityEngine;

public class PlayerControlForCalibration : MonoBehaviour
{
    /// <summary>
    /// Scaled by realTimeDelta rather than TimeManager time; like PlayerControl, only half of each
    /// step is applied.
    /// </summary>
    public float playerSpeed = 40;
    public float playerRadius = 1;
    public float tiltDeadZone = 0.05f;
    public float coastingFriction = 0.98f;

    public bool revivalEnabled = true;

    [HideInInspector]
    public bool isInDeadZone = false;
    [HideInInspector]
    public PlayerState playerState = PlayerState.Active;
    [HideInInspector]
    public float currentDesiredRotation = 0;

    /// <summary>
    /// While true, Update returns immediately and skips both movement and the touch read.
    /// </summary>
    public bool waitingOnCountDown = false;

    [HideInInspector]
    public Vector3 lastHeading = Vector3.zero;


    [HideInInspector]
    private float crashingRotation;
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

    private IndependentTimeScale _timeScaler;

    public bool Crouched
    {
        get { return crouched; }
    }

    // Use this for initialization
    void Start()
    {
        // Added in Start, which runs before the first Update, so realTimeDelta is available to
        // every tilt step.
        _timeScaler = this.gameObject.AddComponent<IndependentTimeScale>();

        _revives = 0;
        crouched = false;
        playerState = PlayerState.Active;
        // The calibration boundary must exist when Start runs, because all clamping reads it.
        boundary = GameObject.FindGameObjectWithTag("worldBoundsCalibration").GetComponent<WorldBoundary>();
        BuildCalibration();
    }

    void OnEnable()
    {
        // Listening only while enabled; each recalibrate rebuilds _axis from the stored
        // preference.
        Messenger.AddListener("recalibrate", this.BuildCalibration);
    }

    void OnDisable()
    {
        Messenger.RemoveListener("recalibrate", this.BuildCalibration);
    }

    void OnDestroy()
    {

    }

    public void BuildCalibration()
    {
        Vector3 axis = GetCalibrationAxis();

        //BASE AXIS is ( -.63, 0, .92)
        Quaternion accelAxis = new Quaternion(-axis.x, -axis.y, -axis.z, 0);
        // The regular axis (-0.63, 0, 0.92) gives (0, 0.63, 0, -0.92). A raw reading of (0, -0.63,
        // -0.92) then yields zero planar heading, which makes that pose the rest position.
        _axis = accelAxis * new Quaternion(0, 0, -1, 0);

        _planeAxisX = new Vector3(1, 0, 0);
        _planeAxisY = new Vector3(0, 1, 0);
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(this.gameObject.transform.position, playerRadius);
        Gizmos.color = Color.cyan;
    }

    // Update is called once per frame
    void Update()
    {
        // dont update on tilt controls while waiting on countdown
        if (waitingOnCountDown)
            return;
        if (IsAlive() == true)
        {
            UpdateTiltMovement();
            CapMovement();
        }

        // Touch is read even when the ship is not alive, but not while waiting on the countdown.
        UpdateControls();
    }

    public bool IsAlive()
    {
        return playerState == PlayerState.Active || playerState == PlayerState.Invincible;
    }

    void UpdateControls()
    {
        if (Input.touchCount >= 1)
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
        // Clamp so a circle of playerRadius stays inside the boundary: with Right 10 and radius 1,
        // x 9.6 becomes 9.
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
        }
    }

    void UpdateTiltMovement()
    {
        Vector3 acceleration = Input.acceleration;
        // Swap and negate, so raw (0, 1) becomes (-1, 0) and raw (1, 0) becomes (0, 1), before
        // multiplying by _axis.
        acceleration.x = -Input.acceleration.y;
        acceleration.y = Input.acceleration.x;
        Quaternion inputQuaternion = new Quaternion(acceleration.x, acceleration.y, acceleration.z, 0.0f);
        // A plain Hamilton product, not a rotation; only the xyz of the result are used as a
        // direction.
        Quaternion worldTilt = inputQuaternion * _axis;

        Vector3 currentDir = new Vector3(worldTilt.x, worldTilt.y, worldTilt.z);
        Vector3 normalDir = new Vector3(0, 0, -1);
        // Drop the part along the z normal; the dots below then read world x and y.
        Vector3 planarComponent = currentDir - normalDir * Vector3.Dot(currentDir, normalDir);

        currentDir.x = Vector3.Dot(_planeAxisX, planarComponent);
        currentDir.y = Vector3.Dot(_planeAxisY, planarComponent);
        currentDir.z = 0;

        Vector3 headingDir = new Vector3(0, 0, 0);
        // Rotate 90 degrees counter-clockwise: planar (0.63, 0), which lying flat gives with the
        // regular axis, becomes heading (0, 0.63).
        headingDir.x = -currentDir.y;
        headingDir.y = currentDir.x;
        headingDir.z = 0;

        // apply asymmetric tilt sensitivity to the heading direction
        float xFactor = 1.0f;
        float yFactor = 1.0f;

        float tiltSensitivity = TiltSensitivitySetting.GetTiltSetting();

        // Each factor grows by adjust times setting: with a setting of 0.5 and an adjust of 1,
        // that axis moves 1.5 times as far.
        xFactor += 1.0f * TiltSensitivitySetting.xAdjust * tiltSensitivity;
        yFactor += 1.0f * TiltSensitivitySetting.yAdjust * tiltSensitivity;

        headingDir.x *= xFactor;
        headingDir.y *= yFactor;

        // Speed 40, heading 0.63 and a realTimeDelta of 0.02 give a step of 0.504, and half of it
        // is applied below.
        currentDir = headingDir * playerSpeed * _timeScaler.realTimeDelta;

        // In the Windows editor the ship steers toward the mouse instead, at full speed along the
        // unit direction.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            Vector3 mousePositionRelativeToWorld = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            currentDir = mousePositionRelativeToWorld - this.gameObject.transform.position;
            currentDir.Normalize();
            headingDir = currentDir;
            currentDir *= playerSpeed * _timeScaler.realTimeDelta;
        }

        // Keeps the speed-scaled heading without frame time, flattened to z 0.
        lastHeading = headingDir * playerSpeed;
        lastHeading.z = 0;

        Vector3 finalPosition = this.gameObject.transform.position;
        finalPosition += currentDir * 0.5f;
        finalPosition.z = 0;

        Vector3 originalPosition = this.gameObject.transform.position;

        this.gameObject.transform.position = finalPosition;
        Vector3 location_diff = finalPosition - originalPosition;
        // Rotation follows the applied displacement, so a still or tiny step keeps the current
        // facing.
        AdjustRotation(location_diff);
    }

    void AdjustRotation(Vector3 diff)
    {
        if (InTiltDeadZone(diff, tiltDeadZone) == false)
        {
            isInDeadZone = false;
            // A step of (-1, 0) gives 180 degrees; each call closes 20 percent of the remaining
            // turn.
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

    Vector3 GetSteeringVector()
    {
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

        currentDir = headingDir * playerSpeed * _timeScaler.realTimeDelta;
        return currentDir;
    }

    void UpdateCoasting()
    {
        this.gameObject.transform.position += lastHeading * _timeScaler.realTimeDelta * 0.5f;
        AdjustRotation(lastHeading);
        lastHeading *= TimeManager.instance.GetGeometricScalar(coastingFriction);
    }

    public static bool InTiltDeadZone(Vector3 diff, float deadZone)
    {
        // Threshold on 1000 times the squared length: with 0.05, steps up to about 0.0071 units
        // count as still.
        return diff.sqrMagnitude * 1000 <= deadZone;
    }

    public static Vector3 GetCalibrationAxis()
    {
        // Reads the same preference key as PlayerControl and defaults to regular.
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
            // A missing custom component falls back to the regular axis value.
            float customX = PlayerPrefs.GetFloat("customX", -.63f);
            float customY = PlayerPrefs.GetFloat("customY", 0);
            float customZ = PlayerPrefs.GetFloat("customZ", .92f);

            axis = new Vector3(customX, customY, customZ);
        }

        // An unrecognised preference returns zero, which zeroes _axis, so tilt cannot move the
        // ship.
        return axis;
    }
}
