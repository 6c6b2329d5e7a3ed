/*
 * Lazily created singleton holding a game time scale kept apart from Unity's Time.timeScale.
 * Gameplay reads deltaTime scaled by it, and Pause and Unpause stop both scales and later bring
 * back the saved game scale.
 */
using UnityEngine;

public class TimeManager
{
    private static TimeManager _mgr = null;

    private float _gameTimeScale = 0;
    private float _pausedTimeScale = 0;

    public TimeManager()
    {
        _gameTimeScale = 1.0f;
    }

    public static TimeManager instance
    {
        get
        {
            if( _mgr == null )
            {
                _mgr = new TimeManager();
            }
            return _mgr;
        }
    }

    public static float deltaTime
    {
        // Unity's frame time multiplied by the game scale, so it is zero while the game scale is
        // zero.
        get { return Time.deltaTime * timeScale; }
    }

    public static float timeScale
    {
        set { instance._gameTimeScale = value; }
        get { return instance._gameTimeScale; }
    }

    public static bool isPaused
    {
        // Any scale at or below float.Epsilon, zero and negatives included, counts as paused.
        get { return instance._gameTimeScale <= float.Epsilon; }
    }

    public static void Pause()
    {
        instance._Pause();
    }
    
    private void _Pause()
    {
        // The scale before pausing is kept, so a 0.5 slow-motion scale comes back as 0.5;
        // Time.timeScale returns to 1 regardless. A second Pause before Unpause keeps the first
        // one's scale.
        if (Time.timeScale > 0.0f)
            _pausedTimeScale = _gameTimeScale;
        _gameTimeScale = 0.0f;
        Time.timeScale = 0.0f;
    }

    public static void Unpause()
    {
        instance._Unpause();
    }
    
    private void _Unpause()
    {
        _gameTimeScale = _pausedTimeScale;
        Time.timeScale = 1.0f;
    }

    public float GetGeometricScalar(float val)
    {
        float combinedScale = (Time.timeScale * timeScale);
        // Moves val toward 1 as the combined scale drops: full speed returns val and a full stop
        // returns 1; val 0.2 at a combined scale of 0.5 gives 0.2 + 0.8 × 0.5 = 0.6.
        return val + ( 1 - val ) * (1 - combinedScale);
    }
}
