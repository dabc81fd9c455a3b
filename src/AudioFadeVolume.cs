/*
 * Moves an AudioSource's volume toward a target by a fixed step each frame. FadeIn and FadeOut
 * only set the target, while SetVolumeValue jumps straight to it.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioFadeVolume : MonoBehaviour {

	public float fadeSpeed;
	public float maxVolume = 1f;

	private AudioSource _audio;
	private float _volumeToGo;

	// Use this for initialization
	void Awake () {
		_audio = GetComponent<AudioSource>();
		if (_audio.volume > maxVolume)
		{
			_audio.volume = maxVolume;
		}
		_volumeToGo = _audio.volume;
	}

	// Update is called once per frame
	void Update () {
		float currentVolume = _audio.volume;
		if (currentVolume > _volumeToGo)
		{
			// The step is per frame, not per second: fading from 1 to 0 at fadeSpeed 0.02 takes 50
			// frames.
			_audio.volume = Mathf.Max(_volumeToGo, currentVolume - fadeSpeed);
		}
		else if (currentVolume < _volumeToGo)
		{
			_audio.volume = Mathf.Min(_volumeToGo, currentVolume + fadeSpeed);
		}
	}

	public void FadeIn()
	{
		_volumeToGo = maxVolume;
	}

	public void FadeOut()
	{
		_volumeToGo = 0f;
	}

	public void SetVolumeValue(float volume)
	{
		Debug.Log(gameObject.name + " - Set volume = " + volume);
		_volumeToGo = volume;
		// Looks up the source when called before Awake has assigned it.
		if (_audio == null)
		{
			_audio = GetComponent<AudioSource>();
		}
		_audio.volume = _volumeToGo;
	}
}
