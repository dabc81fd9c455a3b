/*
 * Picks one of a row of textures by the camera's distance to this object while a renderer is
 * enabled, and drives the linked AlphaColorFade when that renderer is switched on or off. The
 * enabled state is compared with the last frame, so FadeIn runs only on the first enabled frame.
 */
using UnityEngine;

public class AnimatedTextureAmongDistance : MonoBehaviour
{
    public float minDistance;
    public float maxDistance;
    public Renderer rendererToSetImage;
    public AlphaColorFade alphaColorFade;
    public Texture2D[] allImages;

    private GameObject _goCamera;
    private bool _wasEnabledLastFrame;


	// Use this for initialization
	void Start () 
    {
        _goCamera = Camera.main.gameObject;
        _wasEnabledLastFrame = false;
	}
	
	// Update is called once per frame
	void Update ()
    {
	    if (rendererToSetImage.enabled)
        {
            if (!_wasEnabledLastFrame)
            {
                _wasEnabledLastFrame = true;
                alphaColorFade.FadeIn();
            }

            float distanceSize = maxDistance - minDistance;
            float currentDistance = Vector3.Distance(_goCamera.transform.position, transform.position);
            // The ratio is 1 at minDistance and 0 at maxDistance. With min 1, max 5 and distance 2
            // it gives 0.75, which with 8 images picks index 6.
            float pourcentage = 1 - (currentDistance - minDistance) / distanceSize;
            int idx = (int)Mathf.Clamp(pourcentage * allImages.Length, 0, allImages.Length - 1);

            rendererToSetImage.material.mainTexture = allImages[idx];
        }
        else if (_wasEnabledLastFrame)
        {
            //Empeche la bascule quand panelMarmotScan revient à true
            _wasEnabledLastFrame = false;
            // SetAlphaValue(0) hides the texture at once instead of fading it out.
            alphaColorFade.SetAlphaValue(0);
        }
	}
}
