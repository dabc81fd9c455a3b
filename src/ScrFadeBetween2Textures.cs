using UnityEngine;

/// <summary>
/// Shows two textures on the renderer's material with a blend value from 0 (the first shows) to 1
/// (the second shows). FadeToSecondTexture moves the value to 1 at fadeSpeed per second, then calls
/// onFadeFinished.
/// </summary>
public class ScrFadeBetween2Textures : MonoBehaviour
{
    public Renderer rendererToFade;
    public float fadeSpeed = 1f;

    public GenericCallback.Callback onFadeFinished;

    private float _fadeValue;
    private bool _isFading;

    public void SetTextures(Texture2D texture1, Texture2D texture2)
    {
        rendererToFade.material.SetTexture("_MainTex", texture1);
        rendererToFade.material.SetTexture("_SecondTex", texture2);
    }

    public void SetAlphaValueWithoutFading(float value)
    {
        _isFading = false;
        SetFadeValue(value);
    }

    public void FadeToSecondTexture()
    {
        _isFading = true;
    }

    public float GetCurrentFadeValue()
    {
        return _fadeValue;
    }

    // Update is called once per frame
    void Update()
    {
        if (_isFading)
        {
            SetFadeValue(Mathf.Min(1f, _fadeValue + fadeSpeed * Time.deltaTime));
            if (_fadeValue >= 1f)
            {
                _isFading = false;
                if (onFadeFinished != null)
                {
                    onFadeFinished();
                }
            }
        }
    }

    private void SetFadeValue(float value)
    {
        _fadeValue = value;
        rendererToFade.material.SetFloat("_Blend", value);
    }
}
