/*
 * Makes the player's collider solid after BossSpawned and a trigger again after
 * dotValueMultipliedPopOut. It listens for both messenger events only between OnEnable and
 * OnDisable, so a disabled player ignores them.
 */
using UnityEngine;
public class PlayerColliderControl : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}

    void OnEnable()
    {
        Messenger.AddListener("dotValueMultipliedPopOut", OnBossDied);
        Messenger.AddListener("BossSpawned", OnBossSpawned);
    }

    void OnDisable()
    {
        Messenger.RemoveListener("dotValueMultipliedPopOut", OnBossDied);
        Messenger.RemoveListener("BossSpawned", OnBossSpawned);
    }

    void OnBossSpawned()
    {
        this.gameObject.collider.isTrigger = false;
    }

    void OnBossDied()
    {
        this.gameObject.collider.isTrigger = true;
    }
}
