/*
 * Cycles the material of a target object with two Vuforia virtual buttons, and shows or hides the
 * tracked target's children as tracking is found or lost. Start registers this component for
 * trackable events and for every child virtual button. Presses named Right or Left move a shared
 * colour index forward or back with wrap-around, then apply that material. Tracking changes toggle
 * renderers, colliders and the hand icon, then report true or false through the callback.
 */
using UnityEngine;
using Vuforia;

public class ChangeColorVirtualButtons : MonoBehaviour, ITrackableEventHandler, IVirtualButtonEventHandler {

	public GameObject goObjectToChangeColor;
	public Material[] materials;
	public GameObject goIconeHandTouch;

	#region private members

	private TrackableBehaviour mTrackableBehaviour;
	private GameObject _goInstanciated;
	/// <summary>
	/// Index into materials, starting at 0. The click handlers keep it in 0..materials.Length-1,
	/// which needs materials to hold at least one entry.
	/// </summary>
	private int _idxColor;
	#endregion // PRIVATE_MEMBER_VARIABLES

	#region callbacks

	/// <summary>
	/// Invoked with this component and true on found, false on lost.
	/// </summary>
	public GenericCallback.CallbackWithBoolAndCaller onTrackingStateChangedCallback;
	#endregion


	void Start ()
	{
		mTrackableBehaviour = GetComponent<TrackableBehaviour>();
		if (mTrackableBehaviour)
		{
			mTrackableBehaviour.RegisterTrackableEventHandler(this);
		}

		VirtualButtonBehaviour[] vbs = GetComponentsInChildren<VirtualButtonBehaviour>();
		for (int i = 0; i < vbs.Length; ++i)
		{
			vbs[i].RegisterEventHandler( this );
		}
	}

	#region TrackableEventhandlerImplementation

	/// <summary>
	/// Implementation of the ITrackableEventHandler function called when the
	/// tracking state changes.
	/// </summary>
	public void OnTrackableStateChanged(
		TrackableBehaviour.Status previousStatus,
		TrackableBehaviour.Status newStatus)
	{
		// Any other status, including NOT_FOUND, counts as lost.
		if (newStatus == TrackableBehaviour.Status.DETECTED ||
			newStatus == TrackableBehaviour.Status.TRACKED ||
			newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
		{
			OnTrackingFound();
		}
		else
		{
			OnTrackingLost();
		}
	}
	#endregion // PUBLIC_METHODS

	#region IVirtualButtonEventHandler Implementation

	public void OnButtonPressed(VirtualButtonAbstractBehaviour vb)
	{
		// Buttons are told apart by their configured names, and any other name is ignored.
		if (vb.VirtualButtonName == "Right")
		{
			Debug.Log("right");
			ClickRight();
		}
		else if (vb.VirtualButtonName == "Left")
		{
			Debug.Log("left");
			ClickLeft();
		}
	}
	public void OnButtonReleased(VirtualButtonAbstractBehaviour vb) {}

	#endregion // IVirtualButtonEventHandler Implementation

	private void ClickRight()
	{
		_idxColor ++;
		// With 3 materials, index 2 goes to 3, which wraps to 0.
		if (_idxColor >= materials.Length )
		{
			_idxColor = 0;
		}
		ChangeMaterial();
	}

	private void ClickLeft()
	{
		_idxColor --;
		if ( _idxColor < 0)
		{
			// From 0, the index goes to -1 and wraps to the last material.
			_idxColor = materials.Length - 1;
		}
		ChangeMaterial();
	}

	private void ChangeMaterial()
	{
		Renderer goRenderer = goObjectToChangeColor.GetComponentInChildren<Renderer>();
		int nbMaterials = goRenderer.materials.Length;
		// Only the first child renderer found under the target gets the material.
		goRenderer.material = materials[_idxColor];
	}

	#region private functions

	private void OnTrackingFound()
	{
		// Inactive children are included, so their components are switched as well.
		Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
		Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

		// Enable rendering:
		foreach (Renderer component in rendererComponents)
			component.enabled = true;

		// Enable colliders:
		foreach (Collider component in colliderComponents)
			component.enabled = true;

		Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");

		if ( goIconeHandTouch != null)
		{
			goIconeHandTouch.SetActive(true);
		}

		if (onTrackingStateChangedCallback != null )
		{
			onTrackingStateChangedCallback(this, true);
		}
	}

	private void OnTrackingLost()
	{
		Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
		Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

		// Disable rendering:
		foreach (Renderer component in rendererComponents)
			component.enabled = false;

		// Disable colliders:
		foreach (Collider component in colliderComponents)
			component.enabled = false;

		Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");

		if ( goIconeHandTouch != null)
		{
			goIconeHandTouch.SetActive(false);
		}

		if (onTrackingStateChangedCallback != null )
		{
			onTrackingStateChangedCallback(this, false);
		}

	}
	#endregion // PRIVATE_METHODS
}
