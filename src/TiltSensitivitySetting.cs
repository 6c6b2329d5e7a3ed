using UnityEngine;

public class TiltSensitivitySetting
{
    public static float xAdjust = 1.0f;  // adjust horizontal tilts by this
    public static float yAdjust = 0.5f;  // adjust vertical tilts by this (since looking at screen from above, we need slight adjustment)

    /// <summary>
    /// Cached value; reads 0 until LoadSetting runs.
    /// </summary>
    private static float _tiltSetting;
    private static string _tiltSettingKey = "SETTING_TILT";
    //-------------------------------------------------------------------------
    public static void LoadSetting()
    {
        // 0.5 when nothing has been saved.
        _tiltSetting = PlayerPrefs.GetFloat(_tiltSettingKey, 0.5f);
    }
    //-------------------------------------------------------------------------
    public static float GetTiltSetting()
    {
        return _tiltSetting;
    }
    //-------------------------------------------------------------------------
    public static void SetTiltSetting(float val)
    {
        // Store and cache are written together so GetTiltSetting matches what is saved.
        PlayerPrefs.SetFloat(_tiltSettingKey, val);
        _tiltSetting = val;
    }
}
