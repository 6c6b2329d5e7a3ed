/*
 * Each LateUpdate turns this object toward the target's rotation plus a fixed angleOffset about Z,
 * and disables itself once the target is gone.
 */
using UnityEngine;

public class FollowObjectOrientation : MonoBehaviour
{
	public GameObject target;
	public float angleOffset;
	public float dampeningTime;
	public bool followPlayer = false;
	
	private Quaternion offset;

	void Start()
	{
		// For green turrets eye-aiming. This is constant.
		offset = Quaternion.AngleAxis(angleOffset, Vector3.forward);
					
		if(followPlayer){
			target = GameObject.FindGameObjectWithTag("Player");
		}
	}

	void LateUpdate()
	{
		if(target == null) {
			this.enabled = false;
			return;
		}
		
		// dampeningTime is a per-frame Slerp fraction, not seconds: 1 snaps to the target and 0
		// never turns.
		this.gameObject.transform.rotation = 
			Quaternion.Slerp((this.gameObject.transform.rotation), 
										target.transform.rotation * offset,
										  	dampeningTime);
	}

	void Update()
	{
	}
}
