using UnityEngine;

/// <summary>
/// On each boss. BOSS_COUNT is how many bosses are live; a boss appearing sends BossSpawned.
/// </summary>
public class BossSpawnHandler : MonoBehaviour
{
	public static int BOSS_COUNT = 0;

	//---------------------------------------------------------------------------------------
	private void OnEnable()
	{
		BOSS_COUNT++;
		Messenger.Invoke("BossSpawned");
	}
	//---------------------------------------------------------------------------------------
	private void OnDisable()
	{
		BOSS_COUNT--;
	}
}
