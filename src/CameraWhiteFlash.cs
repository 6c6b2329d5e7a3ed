using UnityEngine;

/// <summary>
/// On the main camera. FlashWhite turns the white overlay fully on and fades it out over the given
/// time; overlay is an optional renderer in front of the camera whose colour carries the alpha.
/// </summary>
public class CameraWhiteFlash : MonoBehaviour
{
	public Renderer overlay;
	[HideInInspector]
	public float currentAlpha = 0;

	private float flashTime;
	private float timeLeft;

	//---------------------------------------------------------------------------------------
	public void FlashWhite(float time)
	{
		flashTime = time;
		timeLeft = time;
		SetAlpha(time > 0 ? 1 : 0);
	}
	//---------------------------------------------------------------------------------------
	private void Update()
	{
		if (timeLeft <= 0)
			return;

		// Game clock: a freeze frame leaves it running, so the flash fades during the freeze.
		timeLeft -= Time.deltaTime;
		SetAlpha(Mathf.Clamp01(timeLeft / flashTime));
	}
	//---------------------------------------------------------------------------------------
	private void SetAlpha(float alpha)
	{
		currentAlpha = alpha;
		if (overlay != null)
		{
			overlay.material.color = new Color(1, 1, 1, alpha);
		}
	}
}
