using UnityEngine;

/// <summary>
/// An atomic shield. SHIELD_COUNT is how many are live; while any is, enemy dots do not kill the player.
/// </summary>
public class AtomicShield : MonoBehaviour
{
	public static int SHIELD_COUNT = 0;

	//---------------------------------------------------------------------------------------
	private void OnEnable()
	{
		SHIELD_COUNT++;
	}
	//---------------------------------------------------------------------------------------
	private void OnDisable()
	{
		SHIELD_COUNT--;
	}
}
