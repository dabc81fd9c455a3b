/*
 * Subscribes to the touch callback of every listed interactible at Start. Each touch flips a
 * shared full-screen flag, which disables all other interactibles while it is on and re-enables
 * them when it is off.
 */
using UnityEngine;
using Vuforia;

public class ARGreenManager : MonoBehaviour {

	public InteractibleObjectOnTouch[] arrayOfInteractibleTouch;

	private bool _fullScreenMode = false;

	public void ClickLinkBtn () 
	{
		ReloadOnPause.mustReloadOnPause = false;
		Application.OpenURL("http://www.retailer.example/catalogue/organic-range");
	}

	// Use this for initialization
	void Start ()
	{
		foreach ( InteractibleObjectOnTouch io in arrayOfInteractibleTouch )
		{
			io.callbackOnTouch += HandleTouchObjectCallback;
		}
	}

	private void HandleTouchObjectCallback ( InteractibleObjectOnTouch caller, Vector3 position )
	{
		print("handle touch object : " + caller.name);
		// Two touches restore the previous state, and the touched object itself is never disabled.
		_fullScreenMode = !_fullScreenMode;
		foreach ( InteractibleObjectOnTouch io in arrayOfInteractibleTouch )
		{
			if ( io != caller)
			{
				io.enabled = !_fullScreenMode;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
