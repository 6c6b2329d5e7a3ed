/*
 * Stores three on/off options (classic old-school, code red old-school and pinball hard mode) as
 * integers in PlayerPrefs. A stored 0 reads as off and any other value as on.
 */
using UnityEngine;

public class Preferences
{
    /// <summary>
    /// These strings are the PlayerPrefs keys, so changing one leaves earlier saved values behind
    /// under the old key.
    /// </summary>
    private static string classic_oldschool_key = "CLOLD";
    private static string codered_oldschool_key = "CROLD";
    private static string pinball_hard_key = "PHARD";

    //-------------------------------------------------------------------------
    // Options Menu Setting
    //-------------------------------------------------------------------------
    public static bool IsClassicOldSchool()
    {
        // A missing key defaults to 0, so each option reads as off until it is set.
        return PlayerPrefs.GetInt(classic_oldschool_key, 0) == 0 ? false : true;
    }
    //-------------------------------------------------------------------------
    public static bool IsCodeRedOldSchool()
    {
        return PlayerPrefs.GetInt(codered_oldschool_key, 0) == 0 ? false : true;
    }
    //-------------------------------------------------------------------------
    public static bool IsPinballHardMode()
    {
        return PlayerPrefs.GetInt(pinball_hard_key, 0) == 0 ? false : true;
    }

    //-------------------------------------------------------------------------
    public static void SetClassicOldSchool(bool on)
    {
        // True is stored as 1 and false as 0, the values the getters expect.
        int val = 0;
        if (on) val = 1;
        else    val = 0;

        PlayerPrefs.SetInt(classic_oldschool_key, val);
    }
    //-------------------------------------------------------------------------
    public static void SetCodeRedOldSchool(bool on)
    {
        int val = 0;
        if (on) val = 1;
        else    val = 0;

        PlayerPrefs.SetInt(codered_oldschool_key, val);
    }
    //-------------------------------------------------------------------------
    public static void SetPinballHardMode(bool on)
    {
        int val = 0;
        if (on) val = 1;
        else    val = 0;

        PlayerPrefs.SetInt(pinball_hard_key, val);
    }
}
