/*
 * Toggles audio tracks with Vuforia virtual buttons, where each button's name is an index into
 * audios. Start registers this handler with every child virtual button and subscribes to tracking
 * changes. When tracking starts, every track is deactivated and restarted, every source plays, and
 * the default indices are activated. When tracking is lost, every source stops. Enabling the
 * component deactivates every track, and disabling it unmutes every source.
 */
using UnityEngine;
using Vuforia;

public class ARAudioVirtualButtonsManager : MonoBehaviour, IVirtualButtonEventHandler
{

    public AudioVirtualButton[] audios;
    public CustomTrackableEventHandler trackerEventHandler;

    public bool audioFade = false;

    /// <summary>
    /// Indices outside 0 to audios.Length - 1 are skipped without any error.
    /// </summary>
    public int[] idxAudioActivatedByDefault;
    /// <summary>
    /// When true, pressing the button of a track that is already active leaves it active.
    /// </summary>
    public bool onlyPressToActivate = false;

    // Use this for initialization
    void Start()
    {
        VirtualButtonBehaviour[] vbs = GetComponentsInChildren<VirtualButtonBehaviour>();

        for (int i = 0; i < vbs.Length; ++i)
        {
            vbs[i].RegisterEventHandler(this);
        }

        if (trackerEventHandler != null)
        {
            trackerEventHandler.onTrackingStateChangedCallback += OnTrackableStateChanged;
        }
    }

    void OnTrackableStateChanged(MonoBehaviour caller, bool isTracked)
    {
        if (isTracked)
        {
            // Deactivating everything before playback starts leaves only the listed defaults
            // active.
            DesactivateAllSounds();
            foreach (var audio in audios)
            {
                audio.audioSource.Play();
            }

            foreach (var idx in idxAudioActivatedByDefault)
            {
                if (idx < audios.Length && idx >= 0)
                {
                    audios[idx].Activate(audioFade);
                }
            }
        }
        else
        {
            foreach (var audio in audios)
            {
                audio.audioSource.Stop();
            }
        }
    }

    void OnDisable()
    {
        foreach (var audio in audios)
        {
            audio.audioSource.mute = false;
        }
    }

    void OnEnable()
    {
        //on restart tous les sons désactivés
        DesactivateAllSounds();
    }

    void DesactivateAllSounds()
    {
        for (int i = 0; i < audios.Length; ++i)
        {
            AudioVirtualButton audio = audios[i];
            audio.DesactivateDirectly(audioFade);
            audio.RestartSound();
        }
    }
	#region IVirtualButtonEventHandler Implementation

	public void OnButtonPressed(VirtualButtonAbstractBehaviour vb)
    {
        Debug.Log("on button pressed = " + vb.VirtualButtonName);
        int idx = -1;
        // The button name must parse as an integer. A button named "2" toggles audios[2], while a
        // name that is not a number, or a number out of range, is ignored.
        if (int.TryParse(vb.VirtualButtonName, out idx))
        {
            if (idx >= 0 && idx < audios.Length)
            {
                AudioVirtualButton audio = audios[idx];
                bool activate = !audio.isActivated;

                if (activate)
                {
                    audio.Activate(audioFade);
                }
                else if (!onlyPressToActivate)
                {
                    audio.Desactivate(audioFade);
                }
            }
        }
    }

    /// <summary>
    /// Releasing a button does nothing, so each press toggles the track once.
    /// </summary>
    public void OnButtonReleased(VirtualButtonAbstractBehaviour vb)
    {
    }

	#endregion
}
