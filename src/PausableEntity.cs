using UnityEngine;

/// <summary>
/// Registered with PauseManager, which calls Pause and Resume on each entry; both do nothing here.
/// </summary>
public class PausableEntity: MonoBehaviour 
{
	//---------------------------------------------------------------------------------------
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	//----------------------------------------------------------------------------------
	public void Pause()
	{
	}

	//----------------------------------------------------------------------------------
	public void Resume()
	{
	}
}
