using UnityEngine;

/// <summary>
/// While enabled, each touch becomes TouchInteraction at the touch position. Subclasses override
/// TouchInteraction and call the base to notify callbackOnTouch.
/// </summary>
public class InteractibleObjectOnTouch : MonoBehaviour
{
    public delegate void TouchCallback(InteractibleObjectOnTouch caller, Vector3 position);
    public TouchCallback callbackOnTouch;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            TouchInteraction(Input.mousePosition);
        }
    }

    protected virtual void TouchInteraction(Vector3 position)
    {
        if (callbackOnTouch != null)
        {
            callbackOnTouch(this, position);
        }
    }
}
