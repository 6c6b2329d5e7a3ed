/*
 * Restarts the sprite animation from its first frame each time a pooled object is enabled again.
 */
using UnityEngine;

[RequireComponent(typeof(tk2dSpriteAnimator))]
public class PoolSpriteAnimator : MonoBehaviour 
{
    private tk2dSpriteAnimator _animator = null;

    //---------------------------------------------------------------------------------------
    private void Awake()
    {
        // Cached in Awake because OnEnable runs before Start and needs the animator.
        _animator = GetComponent<tk2dSpriteAnimator>();
    }
    //---------------------------------------------------------------------------------------
	private void Start() 
    {
	}
    //---------------------------------------------------------------------------------------
    void OnEnable()
    {
        // Resetting before Play keeps a reused object from resuming partway through its animation.
        _animator.StopAndResetFrame();
        _animator.Play();
    }
    //---------------------------------------------------------------------------------------
    void OnDisable()
    {
    }
	//---------------------------------------------------------------------------------------
	private void Update() 
    {
	}
}
