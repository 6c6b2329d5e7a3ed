/*
 * Copies the target's position every LateUpdate, optionally using the tagged player; when the
 * target is missing it disables itself and, if destroyOnNullTarget is set, destroys its object.
 */
using UnityEngine;

public class FollowObjectScript : MonoBehaviour
{
	public GameObject target;
	public bool followPlayer = false;
	public bool destroyOnNullTarget = false;
	void Start()
	{
		
		if(followPlayer){
			target = GameObject.FindGameObjectWithTag("Player");
		}
	}

	void LateUpdate()
	{
		if(target == null) {
			this.enabled = false;
			if(destroyOnNullTarget){
				Destroy(this.gameObject);
			}
			return;
		}
		
		this.gameObject.transform.position = (target.transform.position);
	}

	void Update()
	{
	}
}
