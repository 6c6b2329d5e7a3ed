using UnityEngine;

/// <summary>
/// Measures the loudness (RMS of the output samples) of what an AudioSource plays now; the source
/// is its own unless one is set.
/// </summary>
public class VoiceVisualizer : MonoBehaviour {
	public AudioSource source;
	public int sampleCount = 256;

	private float[] _samples;
	private float _value;

	public float CurrentValue {
		get { return _value; }
	}

	void Update () {
		AudioSource src = source != null ? source : GetComponent<AudioSource>();
		if ( src == null || sampleCount <= 0 ) {
			_value = 0;
			return;
		}
		if ( _samples == null || _samples.Length != sampleCount ) {
			_samples = new float[sampleCount];
		}
		// Silence (nothing playing) reads as zeros.
		src.GetOutputData(_samples, 0);
		float sum = 0;
		foreach ( float s in _samples ) {
			sum += s * s;
		}
		_value = Mathf.Sqrt(sum / _samples.Length);
	}
}
