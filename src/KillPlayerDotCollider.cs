/*
 * Trigger on an enemy dot that kills the player when it touches a collider tagged
 * playerDotCollider. The kill needs the linked EnemyDotAI to be past spawning and not skipping
 * collisions, and no shield may be active.
 */
using UnityEngine;

public class KillPlayerDotCollider : MonoBehaviour 
{
    public EnemyDotAI enemyAI;
	//---------------------------------------------------------------------------------------
	private void Start()
	{
	}
	//---------------------------------------------------------------------------------------
	private void Update()
	{
	}
	//---------------------------------------------------------------------------------------
	private void OnTriggerStay(Collider other)
	{
        OnHitDot(other);
	}
	//---------------------------------------------------------------------------------------
	private void OnTriggerEnter(Collider other)
	{
        OnHitDot(other);
	}
    //---------------------------------------------------------------------------------------
    private void OnHitDot(Collider other)
    {
        if (!enabled || !gameObject.activeInHierarchy)
            return;

        if (other.gameObject.CompareTag("playerDotCollider"))
        {
            // The tagged collider sits on a child object, so the PlayerControl is read from its
            // parent.
            PlayerControl pc = other.gameObject.transform.parent.gameObject.GetComponent<PlayerControl>();

            if (enemyAI.skipCollisionResolution == false && pc.IsKillable() && enemyAI.state != EnemyDotAI.STATE.SPAWNING)
            {
                // A nonzero count for either shield type protects the player from this contact.
                if (StickyShield.SHIELD_COUNT == 0 && AtomicShield.SHIELD_COUNT == 0)
                {
                    pc.CrashAndBurn();
                }
            }
        }
    }
}
