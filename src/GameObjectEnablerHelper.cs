/*
 * Serializable record of a target object, a delay and a triggered flag, set to null, zero and
 * false when constructed.
 */
using UnityEngine;

[System.Serializable]
public class GameObjectEnablerHelper
{
    public GameObject target;
    public float delay;
    public bool triggered;

    public GameObjectEnablerHelper()
    {
        target = null;
        delay = 0.0f;
        triggered = false;
    }
}
