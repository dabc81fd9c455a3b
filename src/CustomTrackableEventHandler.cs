/*
 * Shows or hides everything under a Vuforia target as its tracking state changes, toggles two
 * lists of objects in opposite directions, spawns a prefab while the target is found and reports
 * each change through a callback. Found and lost both record the visibility flag first but apply
 * it only while the component is enabled. OnEnable replays the recorded state, so disabling and
 * re-enabling brings the scene back in line. The virtual methods let subclasses extend this.
 */
using UnityEngine;
using Vuforia;

public class CustomTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
{
	/// <summary>
	/// Activated on found and deactivated on lost; goToDesactivateOnFound gets the opposite.
	/// </summary>
	public GameObject[] goToActivateOnFound;
	public GameObject[] goToDesactivateOnFound;
	public GameObject prefabToInstantiateOnFound;

	#region callbacks

	public GenericCallback.CallbackWithBoolAndCaller onTrackingStateChangedCallback;
	#endregion

	#region private members

	protected TrackableBehaviour mTrackableBehaviour;
	/// <summary>
	/// Single prefab instance, created on found and destroyed on lost.
	/// </summary>
	private GameObject _goInstanciated;
	private bool _isVisible;
	#endregion // PRIVATE_MEMBER_VARIABLES

	public bool isVisible
	{
		get { return _isVisible; }
	}

	protected virtual void Start()
	{
		mTrackableBehaviour = GetComponent<TrackableBehaviour>();
		if (mTrackableBehaviour)
		{
			mTrackableBehaviour.RegisterTrackableEventHandler(this);
		}
	}

	/// <summary>
	/// On the first enable this runs before Start, when no tracking has happened yet, so the false
	/// flag hides all augmentations from the outset.
	/// </summary>
	private void OnEnable ()
	{
		if ( _isVisible )
		{
			OnTrackingFound();
		}
		else
		{
			OnTrackingLost();
		}
	}

	#region public methods

	public void OnTrackableStateChanged(
		TrackableBehaviour.Status previousStatus,
		TrackableBehaviour.Status newStatus)
	{
		if (newStatus == TrackableBehaviour.Status.DETECTED ||
			newStatus == TrackableBehaviour.Status.TRACKED ||
			newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
		{
			Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
			OnTrackingFound();
		}
		else if (previousStatus == TrackableBehaviour.Status.TRACKED &&
			newStatus == TrackableBehaviour.Status.NOT_FOUND)
		{
			Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
			OnTrackingLost();
		}
		else
		{
			// For combo of previousStatus=UNKNOWN + newStatus=UNKNOWN|NOT_FOUND
			// Vuforia is starting, but tracking has not been lost or found yet
			// Call OnTrackingLost() to hide the augmentations
			OnTrackingLost();
		}
	}
	#endregion // PUBLIC_METHODS

	#region private methods

	protected virtual void OnTrackingFound()
	{
		_isVisible = true;
		// While the component is disabled only the flag changes, and OnEnable applies it later.
		if ( this.enabled == true )
		{
			Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
			Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
			Canvas[] canvasComponents = GetComponentsInChildren<Canvas>(true);

			// Enable rendering:
			foreach (Renderer component in rendererComponents)
				component.enabled = true;

			// Enable colliders:
			foreach (Collider component in colliderComponents)
				component.enabled = true;

			// Enable canvas':
			foreach (Canvas component in canvasComponents)
				component.enabled = true;

			// events :
			foreach( GameObject g in goToActivateOnFound )
			{
				g.SetActive(true);
			}
			foreach (GameObject g in goToDesactivateOnFound)
			{
				g.SetActive(false);
			}

			// The guard keeps a single instance across repeated found events, and SetParent with
			// true keeps its world position.
			if ( _goInstanciated == null && prefabToInstantiateOnFound != null)
			{
				_goInstanciated = Instantiate(prefabToInstantiateOnFound);
				_goInstanciated.transform.SetParent(transform, true);
			}

			if (onTrackingStateChangedCallback != null )
			{
				onTrackingStateChangedCallback(this, true);
			}
		}
	}

	protected virtual void OnTrackingLost()
	{
		_isVisible = false;
		if ( this.enabled == true)
		{
			Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
			Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
			Canvas[] canvasComponents = GetComponentsInChildren<Canvas>(true);

			// Disable rendering:
			foreach (Renderer component in rendererComponents)
				component.enabled = false;

			// Disable colliders:
			foreach (Collider component in colliderComponents)
				component.enabled = false;

			// Disable canvas':
			foreach (Canvas component in canvasComponents)
				component.enabled = false;

			// events :
			foreach (GameObject g in goToActivateOnFound)
			{
				g.SetActive(false);
			}
			foreach (GameObject g in goToDesactivateOnFound)
			{
				g.SetActive(true);
			}

			// Clearing the field lets the next found event spawn a fresh instance.
			if (_goInstanciated != null)
			{
				Destroy(_goInstanciated);
				_goInstanciated = null;
			}

			if (onTrackingStateChangedCallback != null )
			{
				onTrackingStateChangedCallback(this, false);
			}
		}
	}
	#endregion // PRIVATE_METHODS
}
