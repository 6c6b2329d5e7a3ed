/*
 * Implements IPoolable for an animated sprite: Reset stops it and rewinds to the first frame, and
 * OnStart plays it again.
 */
using UnityEngine;

[RequireComponent(typeof(tk2dAnimatedSprite))]
public class PooledAnimatedSprite : MonoBehaviour, IPoolable
{
    private tk2dAnimatedSprite sprite;

    //---------------------------------------------------------------------------------------
	private void Start () 
    {
        sprite = gameObject.GetComponent<tk2dAnimatedSprite>();
	}

    //---------------------------------------------------------------------------------------
    private void Update()
    {
    }
    //---------------------------------------------------------------------------------------
    public void Reset()
    {
        // Both calls do nothing until Start has cached the sprite, so a pool calling them earlier
        // has no effect.
        if (sprite != null)
        {
            sprite.StopAndResetFrame();
        }
    }
    //---------------------------------------------------------------------------------------
    public void OnStart()
    {
        if (sprite != null)
        {
            sprite.Play();
        }
    }
}
