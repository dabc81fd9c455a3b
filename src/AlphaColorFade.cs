/*
 * Moves a renderer's material alpha toward a target value by a fixed step each frame. FadeIn and
 * FadeOut only set the target to 1 or 0, and Update does the stepping. SetAlphaValue sets the
 * target and applies it at once, so no fade follows.
 */
using UnityEngine;

public class AlphaColorFade : MonoBehaviour
{
    public Renderer rendererToFade;
    public float fadeSpeed;	
    private float _valueToGo;
	
	public void FadeIn()
    {
        _valueToGo = 1;
    }

    public void FadeOut()
    {
        _valueToGo = 0;
    }

    public void SetAlphaValue(float value)
    {
        _valueToGo = value;
        SetColorToMat(value);
    }

    void Start ()
    {
        _valueToGo = rendererToFade.material.color.a;
    }
	
	void Update ()
    {
        // fadeSpeed is a step per frame, not scaled by frame time.
        float currentValue = rendererToFade.material.color.a;
        if (currentValue > _valueToGo)
        {
            // Max stops the step from overshooting: alpha 0.5, target 0.2 and step 0.4 give 0.2,
            // not 0.1.
            currentValue = Mathf.Max(_valueToGo, currentValue - fadeSpeed);
            SetColorToMat(currentValue);
        }
        if (currentValue < _valueToGo)
        {
            currentValue = Mathf.Min(_valueToGo, currentValue + fadeSpeed);
            SetColorToMat(currentValue);
        }
    }

    private void SetColorToMat(float currentValue)
    {
        Color oldColor = rendererToFade.material.color;
        rendererToFade.material.color = new Color(oldColor.r, oldColor.g, oldColor.b, currentValue);        
    }
}
