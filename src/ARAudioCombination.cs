/*
 * Fades or mutes each configured audio source by the camera's distance from this object, but only
 * while the tracked target is visible. Start caches the main camera's transform and subscribes to
 * the tracking handler. That callback plays every source when tracking starts and stops every
 * source when it ends, and OnDestroy removes the subscription. OnEnable sets each fader's speed
 * and sets its volume to zero, then Update decides each frame which sources are inside their
 * distance band.
 */
using UnityEngine;
using System;

public class ARAudioCombination : MonoBehaviour
{

    public CustomTrackableEventHandler trackerEventHandler;

    [Serializable]
    public struct AudioParams
    {
        public AudioSource audioSource;
        public Renderer iconeRenderer;
        /// <summary>
        /// The two bounds form an inclusive band in world units, measured from this object to the
        /// main camera.
        /// </summary>
        public float minDistance;
        public float maxDistance;
    }

    public AudioParams[] audioParams;

    Transform _arCamera;
    /// <summary>
    /// OnEnable copies this value into every fader, so a change reaches the faders only the next
    /// time the component is enabled.
    /// </summary>
    public float fadeVolumeSpeed = 0.02f;

    // Use this for initialization
    void Start()
    {

        _arCamera = Camera.main.transform;

        if (trackerEventHandler != null)
        {
            trackerEventHandler.onTrackingStateChangedCallback += OnTrackableStateChanged;
        }
        else
        {
            Debug.LogError("trackerEventHandler is null !");
        }
    }

    // Update is called once per frame
    void Update()
    {
        // While the target is hidden nothing is updated, so each source keeps the volume or mute
        // state it had last.
        if (trackerEventHandler.isVisible)
        {
            float distance = Vector3.Distance(this.transform.position, _arCamera.transform.position);
            DebugText.instance.Log("distance = " + distance);

            foreach (AudioParams ap in audioParams)
            {
                // Both ends count as inside: with a band of 0.5 to 1.5, a distance of exactly 1.5
                // fades in. Bands may overlap, so several sources can be audible at once.
                if (ap.minDistance <= distance && ap.maxDistance >= distance)
                {
                    // A source with a fader fades and tints its icon yellow. A source without one
                    // is only unmuted, and its icon is left unchanged.
                    var fader = ap.audioSource.GetComponent<AudioFadeVolume>();
                    if (fader != null)
                    {
                        fader.FadeIn();
                        if (ap.iconeRenderer != null)
                        {
                            ap.iconeRenderer.material.color = Color.yellow;
                        }
                    }
                    else
                    {
                        ap.audioSource.mute = false;
                    }
                }
                else
                {

                    // Outside the band, the fader fades out and the icon goes back to white. A
                    // source without a fader is muted instead.
                    var fader = ap.audioSource.GetComponent<AudioFadeVolume>();
                    if (fader != null)
                    {
                        fader.FadeOut();
                        if (ap.iconeRenderer != null)
                        {
                            ap.iconeRenderer.material.color = Color.white;
                        }
                    }
                    else
                    {
                        ap.audioSource.mute = true;
                    }
                }

            }
        }
    }

    void OnEnable()
    {
        foreach (AudioParams ap in audioParams)
        {
            var fader = ap.audioSource.GetComponent<AudioFadeVolume>();
            if (fader != null)
            {
                fader.fadeSpeed = fadeVolumeSpeed;
                // Starting each faded source at zero volume means it fades in from silence the
                // first time it enters its band.
                fader.SetVolumeValue(0);
            }
        }
    }

    void OnDisable()
    {
    }

    void OnDestroy()
    {
        // The tracking handler may outlive this component: stop it calling back.
        if (trackerEventHandler != null)
        {
            trackerEventHandler.onTrackingStateChangedCallback -= OnTrackableStateChanged;
        }
    }

    void OnTrackableStateChanged(MonoBehaviour mono, bool isTracked)
    {
        if (isTracked)
        {
            foreach (AudioParams ap in audioParams)
            {
                // Play starts every source together. Whether each one can be heard is then decided
                // by Update's fading and muting.
                ap.audioSource.Play();
            }
        }
        else
        {
            foreach (AudioParams ap in audioParams)
            {
                ap.audioSource.Stop();
            }
        }
    }
}
