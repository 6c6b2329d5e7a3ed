/*
 * Trigger volume that kills the Player-tagged object when it enters or stays inside. This happens
 * only while the component is enabled, its object is active and the activated flag is set.
 */
using UnityEngine;

[AddComponentMenu("SYVEVO/Tilt to Live 2/Boss/Kill Player Collider")]
public class KillPlayerCollider : MonoBehaviour 
{
    /// <summary>
    /// Hidden in the inspector and reset to true in Start; other code can clear it to make the
    /// volume harmless.
    /// </summary>
    [HideInInspector]
    public bool activated = true;

	//---------------------------------------------------------------------------------------
	private void Start()
	{
        activated = true;
	}
	//---------------------------------------------------------------------------------------
	private void Update()
	{
	}
	//---------------------------------------------------------------------------------------
	private void OnTriggerStay(Collider other)
	{
        OnHitEnemy(other);
	}
	//---------------------------------------------------------------------------------------
	private void OnTriggerEnter(Collider other)
	{
        OnHitEnemy(other);
	}
    //---------------------------------------------------------------------------------------
    private void OnHitEnemy(Collider other)
    {
        if (!enabled || !gameObject.activeInHierarchy || !activated)
            return;

        if(other.gameObject.CompareTag("Player"))
        {
            PlayerControl pc = other.gameObject.GetComponent<PlayerControl>();
            // CrashAndBurn runs only when the player reports itself killable.
            if(pc.IsKillable())
                pc.CrashAndBurn();
        }
    }
}
