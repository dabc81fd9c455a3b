/*
 * Toggles a fullscreen camera object when the screen is touched. The first touch whose ray hits a
 * collider with this object's name does three things: it shows the fullscreen object, hides the UI
 * object named "Canvas" and disables the tracking handler on a parent. The next touch anywhere
 * undoes all three. Either way, the base class's touch handling runs afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

public class ActivateCameraOnTouch : InteractibleObjectOnTouch
{
    public GameObject goCameraFullscreen;
    bool _isActivated = false;
    Canvas mainCanvas;
    CustomTrackableEventHandler trackableEventHandler;

	// Use this for initialization
	void Start ()
	{
        goCameraFullscreen.SetActive(false);
        var go = GameObject.Find("Canvas");
        mainCanvas = go.GetComponent<Canvas>();
        trackableEventHandler = GetComponentInParent<CustomTrackableEventHandler>();
    }

    protected override void TouchInteraction(Vector3 position)
    {

        if (!_isActivated)
        {
            RaycastHit hit;
            var ray = Camera.main.ScreenPointToRay(position);
            if (Physics.Raycast(ray, out hit))
            {
                // Names are compared rather than objects, so any collider that shares this
                // object's name also triggers fullscreen.
                if (hit.collider.name == this.name)
                {
                    goCameraFullscreen.SetActive(true);
                    _isActivated = true;
                    mainCanvas.enabled = false;
                    trackableEventHandler.enabled = false;
                    
                    base.TouchInteraction(position);

                    print("touch for fullscreen : " + name);
                }
            }
        }
        else
        {
            // Leaving fullscreen needs no raycast, so a touch anywhere on the screen closes it.
            goCameraFullscreen.SetActive(false);
            _isActivated = false;
            mainCanvas.enabled = true;
            trackableEventHandler.enabled = true;

            base.TouchInteraction(position);

            print("cancel fullscreen : " + name);
        }
    }

    void OnDisable()
    {

    }
}
