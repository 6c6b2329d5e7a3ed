using UnityEngine;

public class ItemTypFinderAndFollower : MonoBehaviour {
	public string itemType;
	private GameObject _pickUp;
	// Use this for initialization
	void Start () {
		// itemType is a tag; the first object with it is followed and focused.
		_pickUp = GameObject.FindGameObjectWithTag(itemType);
		FollowObjectScript fo = this.gameObject.AddComponent<FollowObjectScript>();
		fo.target = _pickUp;
		Camera.main.GetComponent<CameraFollowPlayer>().FocusOnObject(_pickUp, 1.5f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
