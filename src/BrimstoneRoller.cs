using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A brimstone roller weapon. Every live one is listed, so a crash can clear them all with CleanUpAllBrimstones.
/// </summary>
public class BrimstoneRoller : MonoBehaviour
{
	private static List<BrimstoneRoller> _brimstones = new List<BrimstoneRoller>();

	//---------------------------------------------------------------------------------------
	private void Awake()
	{
		_brimstones.Add(this);
	}
	//---------------------------------------------------------------------------------------
	private void OnDestroy()
	{
		_brimstones.Remove(this);
	}
	//---------------------------------------------------------------------------------------
	public static void CleanUpAllBrimstones()
	{
		// Emptied first, so a second call before the destroys land finds nothing.
		List<BrimstoneRoller> all = new List<BrimstoneRoller>(_brimstones);
		_brimstones.Clear();
		foreach (BrimstoneRoller weapon in all)
		{
			if (weapon != null)
			{
				Destroy(weapon.gameObject);
			}
		}
	}
}
