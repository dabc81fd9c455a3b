/*
 * Drives the scan flow of the AR screen. It starts on the About panel with every image target and
 * Vuforia disabled, then switches to scan mode when About is closed. The first target reported
 * found becomes the current one, identified by its game object name. All other targets are
 * disabled and the target panel shows until NextFace disables that target and returns to scanning
 * with the others enabled. Tracking reports come from the CustomTrackableEventHandler or
 * ChangeColorVirtualButtons on each target.
 */
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

public class LivePackMainUI : MonoBehaviour {

	public GameObject goPanelScan;
	public GameObject goPanelAbout;
	public GameObject goPanelAbout_Infos;
	public GameObject goPanelAbout_Tutoriel;
	public GameObject goPanelTargetActivated;
	public ImageTargetBehaviour[] arrayOfImageTargets;

	public string textFirstScan;
	public string textLostScan;

	public Text textViseur;

	public Scrollbar scrollBarTextAbout;

	/// <summary>
	/// Name of the current target's game object; empty means none is selected.
	/// </summary>
	private string _currentTargetActivated = string.Empty;

	public void ClicFindTrackers ()
	{
		ReloadOnPause.mustReloadOnPause = false;
		Application.OpenURL("http://www.agency.example/test/LivePack/marqueurs_livepack.html");
	}

	public void ClicCloseAboutOrTutoriel ()
	{
		// Re-enables every target, including one removed by NextFace.
		SetAllTargetsActivation(true);
		GoToScanMode();
	}

	public void ClicAboutButton ()
	{
		ShowAboutPanel();
	}

	private void ShowAboutPanel ()
	{
		_currentTargetActivated = string.Empty;
		SetAllTargetsActivation(false);

		goPanelScan.SetActive(false);
		goPanelTargetActivated.SetActive(false);
		goPanelAbout.SetActive(true);
		goPanelAbout_Infos.SetActive(true);
		goPanelAbout_Tutoriel.SetActive(false);
		// Optimization : disable vuforia when view about
		VuforiaBehaviour.Instance.enabled = false;

		if ( scrollBarTextAbout != null)
		{
			scrollBarTextAbout.value = 1f;
		}
	}

	public void ShowTutorielPanel ()
	{
		goPanelAbout_Infos.SetActive(false);
		goPanelAbout_Tutoriel.SetActive(true);
	}

	public void ShowPanelTargetActivated ()
	{
		goPanelScan.SetActive(false);
		goPanelTargetActivated.SetActive(true);
	}

	public void ShowPanelScanMode ()
	{
		goPanelAbout.SetActive(false);
		goPanelTargetActivated.SetActive(false);
		goPanelScan.SetActive(true);
	}

	public void NextFace ()
	{
		DesactivateTarget();
	}

	// Use this for initialization
	void Start () {
		ShowAboutPanel();
		// A target with CustomTrackableEventHandler is wired through it; ChangeColorVirtualButtons
		// is looked for only when that component is absent.
		foreach ( ImageTargetBehaviour tg in arrayOfImageTargets )
		{
			CustomTrackableEventHandler eventCustom = tg.gameObject.GetComponent<CustomTrackableEventHandler>();
			if ( eventCustom != null )
			{
				eventCustom.onTrackingStateChangedCallback += OnTrackingStateChanged;
			}
			else
			{
				ChangeColorVirtualButtons virtualButtonHandler = tg.gameObject.GetComponent<ChangeColorVirtualButtons>();
				if ( virtualButtonHandler != null )
				{
					virtualButtonHandler.onTrackingStateChangedCallback += OnTrackingStateChanged;
				}
			}
		}
	}

	private void OnTrackingStateChanged (MonoBehaviour caller, bool success)
	{
		if (UnityEngine.Debug.isDebugBuild)
		{
			Debug.Log("OnTrackingStateChanged - " + caller.name + " : " + success);
		}

		if ( success )
		{
			// While a target is current, found reports from other targets are ignored, and the
			// current one being found again only brings its panel back.
			if ( _currentTargetActivated == string.Empty)
			{
				ActivateTarget(caller);
			}
			else if ( _currentTargetActivated == caller.name )
			{
				ShowPanelTargetActivated();
			}
		}
		else
		{
			if ( _currentTargetActivated == caller.name )
			{
				// Exceptions from updating the text or panels are logged and swallowed.
				try
				{
					textViseur.text = textLostScan;
					ShowPanelScanMode();
				}
				catch ( System.Exception e )
				{
					Debug.Log("LivePackMainUI - OnTrackingStateChanged exception caught : " + e.Message + "\n" + e.StackTrace);
				}
			}
		}
	}

	private void GoToScanMode ()
	{
		ShowPanelScanMode();
		// activating vuforia again
		VuforiaBehaviour.Instance.enabled = true;
		// Find all of the active trackers
		ObjectTracker tracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
		if (tracker != null)
		{
			// Reset the extended tracking targets
			tracker.ResetExtendedTracking();
			// Start runs after the reset, so the tracker resumes with extended tracking cleared.
			tracker.Start();
		}


		textViseur.text = textFirstScan;
	}

	/// <summary>
	/// Toggles each ImageTargetBehaviour component, not its game object.
	/// </summary>
	private void SetAllTargetsActivation ( bool activate )
	{
		foreach ( ImageTargetBehaviour tg in arrayOfImageTargets )
		{
			tg.enabled = activate;
		}
	}

	private void ActivateTarget ( MonoBehaviour caller ) 
	{
		_currentTargetActivated = caller.name;
		// activate target and desactivate others
		foreach ( ImageTargetBehaviour tg in arrayOfImageTargets )
		{
			// Targets are matched by name, so target names need to be unique.
			if ( tg.gameObject.name != caller.name)
			{
				tg.enabled = false;
			}
		}
		ShowPanelTargetActivated();
	}
		
	private void DesactivateTarget ()
	{
		ObjectTracker tracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
		// stop before clearing extended tracking targets to not restart them again
		tracker.Stop();
		// Reset the extended tracking targets
		tracker.ResetExtendedTracking();

		foreach ( ImageTargetBehaviour tg in arrayOfImageTargets )
		{
			// The face just viewed stays disabled, and every other target is enabled for the next
			// scan.
			if ( tg.gameObject.name == _currentTargetActivated )
			{
				tg.enabled = false;
			}
			else
			{
				tg.enabled = true;
			}
		}
		_currentTargetActivated = string.Empty;
		GoToScanMode();
	}
}
