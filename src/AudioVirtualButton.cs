/*
 * Toggles one sound on or off, either by fading through AudioFadeVolume or by muting, and tints an
 * icon to show the state. On activation it also switches off the sounds listed as incompatible.
 */
using UnityEngine;


[RequireComponent(typeof(AudioFadeVolume))]
public class AudioVirtualButton : MonoBehaviour {

	public AudioVirtualButton[] incompatiblesAudioVirtualButtons;
	public AudioSource audioSource;

	public Renderer iconeRenderer;
	public Color activatedColor = Color.yellow;

	public float fadeVolumeSpeed = 0.02f;
	public bool restartOnActivation = false;

	public bool isActivated { get; private set; }

	public void Activate ( bool audioFade )
	{
		Debug.Log("Activate sound : " + name);

		if ( restartOnActivation )
		{
			RestartSound();
		}

		AudioFadeVolume audioFadeVolume = GetComponent<AudioFadeVolume>();
		if ( audioFade )
		{
			audioFadeVolume.FadeIn();
		}
		else
		{
			audioSource.mute = false;
		}
		SetIconButton(false);

		// Incompatible buttons are switched off with Desactivate, which does not touch their own
		// incompatible lists, so the calls never chain.
		foreach ( AudioVirtualButton a in incompatiblesAudioVirtualButtons  )
		{
			a.Desactivate(audioFade);
		}
		isActivated = true;
	}

	public void Desactivate ( bool audioFade )
	{
		Debug.Log("Desactivate sound : " + name);

		AudioFadeVolume audioFadeVolume = GetComponent<AudioFadeVolume>();
		if ( audioFade )
		{
			audioFadeVolume.FadeOut();
		}
		else
		{
			audioSource.mute = true;
		}

		SetIconButton(true);
		isActivated = false;
	}

	/// <summary>
	/// Unlike Desactivate, this sets the volume at once instead of fading. In the mute case it
	/// restores maxVolume while the source stays muted.
	/// </summary>
	public void DesactivateDirectly ( bool audioFade )
	{
		AudioFadeVolume audioFadeVolume = GetComponent<AudioFadeVolume>();
		if ( audioFade )
		{
			audioFadeVolume.fadeSpeed = fadeVolumeSpeed;
			audioFadeVolume.SetVolumeValue(0f);
		}
		else
		{
			audioSource.mute = true;
			audioFadeVolume.SetVolumeValue(audioFadeVolume.maxVolume);
		}
		SetIconButton(true);
		isActivated = false;
	}

	public void RestartSound ()
	{
		audioSource.Stop();
		audioSource.Play();
	}


	/// <summary>
	/// true gives white and false gives activatedColor; nothing happens without a renderer.
	/// </summary>
	private void SetIconButton ( bool mute )
	{
		if ( iconeRenderer != null )
		{
			if ( mute )
			{
				iconeRenderer.material.color = Color.white;
			}
			else
			{
				iconeRenderer.material.color = activatedColor;
			}
		}
	}
}
