using UnityEngine;

/// <summary>
/// The target a crashing ship steers to. Landing in the bullseye revives; landing elsewhere on the
/// target adds its bonus. From the second crash the 30 percent ring is shown and earns an award.
/// </summary>
public class RevivalTarget : MonoBehaviour
{
	public float targetRadius = 4.0f;
	public float bullseyeRadius = 0.6f;
	public int bonus = 5000;
	public float sequenceTime = 1.0f;
	public GameObject thirtyPercentRing;
	public GameObject reviveEffectPrefab;
	public GameObject bonusEffectPrefab;

	private bool _showing30Percent = false;

	//---------------------------------------------------------------------------------------
	public bool HitBullseye(GameObject player)
	{
		return IsWithin(player, bullseyeRadius);
	}
	//---------------------------------------------------------------------------------------
	public void Show30Percent()
	{
		_showing30Percent = true;
		if (thirtyPercentRing != null)
		{
			thirtyPercentRing.SetActive(true);
		}
	}
	//---------------------------------------------------------------------------------------
	public bool Hit30PercentBullseye(GameObject player)
	{
		// The ring is the inner 30 percent of the target, and counts only once shown.
		return _showing30Percent && IsWithin(player, targetRadius * 0.3f);
	}
	//---------------------------------------------------------------------------------------
	public bool AddBonus(GameObject player)
	{
		if (!IsWithin(player, targetRadius))
			return false;

		GameObject keeper = GameObject.FindGameObjectWithTag("scoreKeeper");
		if (keeper == null)
			return false;

		keeper.GetComponent<ScoreData>().AddBonusToScore(bonus);
		return true;
	}
	//---------------------------------------------------------------------------------------
	public void ShowReviveSequence()
	{
		PlaySequence(reviveEffectPrefab);
	}
	//---------------------------------------------------------------------------------------
	public void ShowBonusSequence()
	{
		PlaySequence(bonusEffectPrefab);
	}
	//---------------------------------------------------------------------------------------
	private void PlaySequence(GameObject effectPrefab)
	{
		if (effectPrefab != null)
		{
			Instantiate(effectPrefab, transform.position, Quaternion.identity);
		}
		Destroy(gameObject, sequenceTime);
	}
	//---------------------------------------------------------------------------------------
	private bool IsWithin(GameObject player, float radius)
	{
		// Distance in the play plane only.
		Vector3 diff = player.transform.position - transform.position;
		diff.z = 0;
		return diff.sqrMagnitude <= radius * radius;
	}
}
