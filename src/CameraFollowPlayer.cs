using UnityEngine;

/// <summary>
/// On the main camera. Eases towards the Player on x and y; FocusOnObject follows another object
/// for a while, then the Player again.
/// </summary>
public class CameraFollowPlayer : MonoBehaviour
{
	public float followSpeed = 5.0f;
	[HideInInspector]
	public GameObject target;

	private float focusTimeLeft = 0;

	//---------------------------------------------------------------------------------------
	public void FocusOnObject(GameObject obj, float time)
	{
		target = obj;
		focusTimeLeft = time;
	}
	//---------------------------------------------------------------------------------------
	private void LateUpdate()
	{
		if (focusTimeLeft > 0)
		{
			focusTimeLeft -= Time.deltaTime;
			if (focusTimeLeft <= 0)
			{
				target = null;
			}
		}
		// A finished focus or a destroyed target hands the camera back to the Player.
		if (target == null)
		{
			target = GameObject.FindGameObjectWithTag("Player");
			if (target == null)
				return;
		}

		Vector3 pos = transform.position;
		Vector3 goal = target.transform.position;
		goal.z = pos.z;
		transform.position = Vector3.Lerp(pos, goal, Mathf.Clamp01(followSpeed * Time.deltaTime));
	}
}
