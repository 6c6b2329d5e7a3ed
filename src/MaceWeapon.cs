using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A mace weapon. Every live one is listed, so a crash can clear them all with CleanUpAllMaces.
/// </summary>
public class MaceWeapon : MonoBehaviour
{
	private static List<MaceWeapon> _maces = new List<MaceWeapon>();

	//---------------------------------------------------------------------------------------
	private void Awake()
	{
		_maces.Add(this);
	}
	//---------------------------------------------------------------------------------------
	private void OnDestroy()
	{
		_maces.Remove(this);
	}
	//---------------------------------------------------------------------------------------
	public static void CleanUpAllMaces()
	{
		// Emptied first, so a second call before the destroys land finds nothing.
		List<MaceWeapon> all = new List<MaceWeapon>(_maces);
		_maces.Clear();
		foreach (MaceWeapon weapon in all)
		{
			if (weapon != null)
			{
				Destroy(weapon.gameObject);
			}
		}
	}
}
