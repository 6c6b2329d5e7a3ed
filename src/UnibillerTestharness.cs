using UnityEngine;

/// <summary>
/// Initialises Unibill on Awake; the ready callback does nothing.
/// </summary>
public class UnibillerTestharness : MonoBehaviour {
	
	// Use this for initialization
	void Awake () {
		SetupIAP();
	}
	
	void Start()
	{
					
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void SetupIAP()
	{
		Unibiller.onBillerReady += this.InitializedUnibill;
		Unibiller.Initialise();
	}
	
	void InitializedUnibill(UnibillState result)
	{
	}
}
