/*
 * Holds the player's tint on the first material of a skinned mesh. Each registered
 * PlayerColorTrigger sets the color itself every frame the player is in its range. Update puts the
 * default color back on every frame that no trigger is registered, so a tint never outlives its
 * last trigger.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerColorControl : MonoBehaviour
{
    public SkinnedMeshRenderer mesh;


    public Color defaultColor = new Color(0.484375f, 0.484375f, 0.484375f, 1);
   public Color nukeColor = new Color(0.65234375f, 0.37109375f,0,1);
    [HideInInspector]
    public Color currentColor;

    private List<PlayerColorTrigger> colorTriggers;
    private Material _coreMaterial;
	
	void Start () 
    {
        colorTriggers = new List<PlayerColorTrigger>();

        _coreMaterial = mesh.materials[0];
        _coreMaterial.SetColor("_Color", defaultColor);
	}


    void Update()
    {
        if(colorTriggers.Count == 0)
        {
            SetColor(defaultColor);
        }
    }

    public void AddColorTrigger(PlayerColorTrigger trigger)
    {
        // Duplicates are ignored, so each trigger is held once and a single Remove clears it.
        if(colorTriggers.Contains(trigger) == false)
        {
            colorTriggers.Add(trigger);
        }
    }

    public void RemoveColorTrigger(PlayerColorTrigger trigger)
    {
        colorTriggers.Remove(trigger);
    }

    public void SetColor(Color c)
    {
        currentColor = c;
        _coreMaterial.SetColor("_Color", currentColor);
    }
}
