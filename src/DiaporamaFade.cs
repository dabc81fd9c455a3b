/*
 * Runs a slideshow through a ScrFadeBetween2Textures fader that holds the current image and the
 * next one. When the current image's duration expires, a fade starts; when it ends, the pair
 * advances and alpha returns to 0. Optionally scales the faded renderer between both images'
 * aspect ratios as the fade progresses.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiaporamaFade : MonoBehaviour {

	public ImageTimer[] arrayOfImageTimers;
	public ScrFadeBetween2Textures scrFade;
	public float speedTranslation = 0.1f;
	public bool respectImageRatio = true;

	private float _lastChangeTime;
	private int _currentIdx;

	private Vector3 _scaleImage1 = Vector3.one;
	private Vector3 _scaleImage2 = Vector3.one;

	void Awake ()
	{
		// Without a fader the component disables itself, so Update does not run.
		if ( scrFade == null )
		{
			Debug.Log("ScrFadeBetween2Textures is null !");
			this.enabled = false;
		}
	}

	void OnEnable ()
	{
		_currentIdx = 0;
		_lastChangeTime = Time.time;
		OnFadeFinished();
	}

	// Update is called once per frame
	void Update ()
	{
		if ( _currentIdx >= arrayOfImageTimers.Length || _currentIdx < 0 )
		{
			return;
		}

		if ( Time.time - _lastChangeTime >= arrayOfImageTimers[_currentIdx].duration )
		{
			ChangeImage();
		}

		if ( respectImageRatio )
		{
			scrFade.rendererToFade.transform.localScale = Vector3.Lerp(_scaleImage1, _scaleImage2, scrFade.GetCurrentFadeValue());
		}
	}

	private void ChangeImage ()
	{
		_currentIdx++;
		_lastChangeTime = Time.time;
		if ( _currentIdx >= arrayOfImageTimers.Length )
		{
			_currentIdx = 0;
		}
		// Subscribed on each change; OnFadeFinished unsubscribes itself, so each fade triggers it
		// once.
		scrFade.onFadeFinished += OnFadeFinished;
		scrFade.FadeToSecondTexture();
	}

	private void OnFadeFinished ()
	{
		if ( arrayOfImageTimers.Length > 0)
		{
			Texture2D tex1 = _currentIdx < arrayOfImageTimers.Length ? arrayOfImageTimers[_currentIdx].image : arrayOfImageTimers[0].image;
			int idx2 = _currentIdx + 1;
			// With 3 images and index 2, idx2 is 3, so the next image wraps to images[0].
			Texture2D tex2 = idx2 < arrayOfImageTimers.Length ? arrayOfImageTimers[idx2].image : arrayOfImageTimers[0].image;
			scrFade.SetTextures(tex1, tex2);
			scrFade.SetAlphaValueWithoutFading(0f);

			if ( respectImageRatio )
			{
				_scaleImage1 = GetMinImageScale(tex1);
				_scaleImage2 = GetMinImageScale(tex2);
			}
		}
		scrFade.onFadeFinished -= OnFadeFinished;
	}

	private Vector3 GetMinImageScale (Texture2D texture)
	{
		if ( texture == null)
		{
			return (Vector3.one);
		}

		Vector3 scale;
		if ( texture.width > texture.height )
		{
			// 800x400 gives (1, 0.5, 1); 300x600 gives (0.5, 1, 1).
			scale = new Vector3(1f, (float)texture.height / (float)texture.width, 1f);
		}
		else
		{
			scale = new Vector3((float)texture.width / (float)texture.height, 1f, 1f);
		}
		return (scale);
	}
}
