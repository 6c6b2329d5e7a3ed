using UnityEngine;

/// <summary>
/// On a camera. ShakeCamera offsets it by up to amount on x and y for time seconds, then puts it
/// back. The camShake message shakes only the camera on the layer it names.
/// </summary>
public class CameraShakeEffects : MonoBehaviour
{
	private float shakeAmount;
	private float timeLeft;
	private float lastRealTime;
	private bool shaking = false;
	private Vector3 offset = Vector3.zero;

	//---------------------------------------------------------------------------------------
	private void OnEnable()
	{
		Messenger<float, float, int>.AddListener("camShake", OnCamShake);
	}
	//---------------------------------------------------------------------------------------
	private void OnDisable()
	{
		Messenger<float, float, int>.RemoveListener("camShake", OnCamShake);
	}
	//---------------------------------------------------------------------------------------
	private void OnCamShake(float amount, float time, int layer)
	{
		if (layer == gameObject.layer)
		{
			ShakeCamera(amount, time);
		}
	}
	//---------------------------------------------------------------------------------------
	public void ShakeCamera(float amount, float time)
	{
		shakeAmount = amount;
		timeLeft = time;
		lastRealTime = Time.realtimeSinceStartup;
		shaking = true;
	}
	//---------------------------------------------------------------------------------------
	private void Update()
	{
		if (!shaking)
			return;

		// Real time, so a shake on a paused screen still ends and puts the camera back.
		float now = Time.realtimeSinceStartup;
		timeLeft -= now - lastRealTime;
		lastRealTime = now;

		Vector3 newOffset = Vector3.zero;
		if (timeLeft > 0)
		{
			newOffset = new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0);
		}
		else
		{
			shaking = false;
		}
		// Only the change of offset is applied, so other movers of the camera are kept.
		transform.localPosition += newOffset - offset;
		offset = newOffset;
	}
}
