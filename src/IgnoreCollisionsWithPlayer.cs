using UnityEngine;

/// <summary>
/// Tells the physics engine to ignore contacts between this object's collider and the Player's.
/// </summary>
public class IgnoreCollisionsWithPlayer : MonoBehaviour
{
	//---------------------------------------------------------------------------------------
	private void Start()
	{
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (player != null && collider != null && player.collider != null)
		{
			Physics.IgnoreCollision(collider, player.collider);
		}
	}
}
