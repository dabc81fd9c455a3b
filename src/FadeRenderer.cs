/*
 * Each time the component is enabled, it sets a renderer's material alpha back to 1, waits
 * secondsBeforeFading, then lowers the alpha by speedOfFading every frame until it is no longer
 * above zero. Disabling the component stops the fade.
 */
using UnityEngine;
using System.Collections;

public class FadeRenderer : MonoBehaviour
{
    public Renderer rendererToFade;
    public float secondsBeforeFading;
    public float speedOfFading;

    private Material _materialToFade;

    void OnEnable()
    {
        if (rendererToFade == null)
        {
            rendererToFade = GetComponentInChildren<Renderer>();
        }
        if (rendererToFade != null)
        {
            _materialToFade = rendererToFade.material;
            _materialToFade.color = new Color(_materialToFade.color.r, _materialToFade.color.g, _materialToFade.color.b, 1);
            // The coroutine is started by name so that OnDisable can stop it by the same name.
            StartCoroutine("FadeCoroutine");
        }
    }

    void OnDisable()
    {
        StopCoroutine("FadeCoroutine");
    }

    IEnumerator FadeCoroutine()
    {
        yield return new WaitForSeconds(secondsBeforeFading);
        while (_materialToFade.color.a > 0)
        {
            _materialToFade.color = new Color(_materialToFade.color.r, _materialToFade.color.g, _materialToFade.color.b, _materialToFade.color.a - speedOfFading);
            yield return null;
        }
    }
}
