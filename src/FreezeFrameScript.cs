/*
 * Produces a short freeze frame. Start sets the game time scale to zero and raises the Freezer's
 * stack, then Update counts down real time and releases this freeze once. FreezeGame creates a
 * throwaway object that carries the script.
 */
using UnityEngine;

public class FreezeFrameScript : MonoBehaviour 
{
    public float freezeTime = 1.0f;
    private float timeLeft;
    private bool triggered = false;

    //-------------------------------------------------------------------------
    void Start () 
    {
        timeLeft = freezeTime;
        TimeManager.timeScale = 0.0f;
        Freezer.FreezeAll();
    }

    //-------------------------------------------------------------------------
    void Update () 
    {
        // Time.deltaTime is used because TimeManager.deltaTime is zero while the game scale is
        // zero.
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0.0f && !triggered)
        {
            triggered = true;
            Freezer.UnfreezeAll();
            // An overlapping freeze frame still running keeps the game time stopped.
            if (!Freezer.IsFrozen)
                TimeManager.timeScale = 1.0f;
            this.enabled = false;
        }
    }

    //-------------------------------------------------------------------------
    public static void FreezeGame(float seconds)
    {
        GameObject obj = new GameObject();
        FreezeFrameScript script = obj.AddComponent<FreezeFrameScript>();
        script.freezeTime = seconds;
        // Destroyed after twice the freeze length, which leaves time for the countdown to finish
        // first.
        GameObject.Destroy(obj, seconds * 2.0f);
    }
}
