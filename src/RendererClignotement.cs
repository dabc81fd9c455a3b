/*
 * Blinks a renderer each time the component is enabled. It shows the renderer, then hides and
 * shows it _numberOfClignotements times with phases of _clignotementPhaseTime seconds, ending
 * visible; 4 blinks at 0.5 seconds take 4 seconds. Disabling stops the blink and leaves the
 * renderer as it is.
 */
using UnityEngine;
using System.Collections;

public class RendererClignotement : MonoBehaviour
{
    public Renderer myRenderer;
    public float _clignotementPhaseTime = 0.5f;
    public int _numberOfClignotements = 4;

    void OnEnable()
    {
        if (myRenderer == null)
        {
            myRenderer = GetComponentInChildren<Renderer>();
        }
        if (myRenderer != null)
        {
            StartCoroutine("AnimateSilhouetteCoroutine");
        }
    }

    void OnDisable()
    {
        StopCoroutine("AnimateSilhouetteCoroutine");
    }

    IEnumerator AnimateSilhouetteCoroutine()
    {
        myRenderer.enabled = true;
        for (int i = 0; i < _numberOfClignotements; i++)
        {
            yield return new WaitForSeconds(_clignotementPhaseTime);
            myRenderer.enabled = false;
            yield return new WaitForSeconds(_clignotementPhaseTime);
            myRenderer.enabled = true;
        }
    }
}
