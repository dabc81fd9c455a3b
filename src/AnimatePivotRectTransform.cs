/*
 * Moves the RectTransform's pivot back and forth between position1 and position2, one fixed step
 * per physics tick.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class AnimatePivotRectTransform : MonoBehaviour {

    RectTransform _myRectTransform;
    public Vector2 position1;
    public Vector2 position2;
    public float speed = 0.01f;
    bool _sens1 = true;

    // Use this for initialization
    void Start () {
        _myRectTransform = GetComponent<RectTransform>();
	}
	
	// Update is called once per frame
	void FixedUpdate () {
        if (_sens1)
        {
            // Within 1.5 steps of the target, the pivot snaps onto it and the direction flips, so
            // a full step can never overshoot. For example, with speed 0.01 the pivot snaps once
            // it is closer than 0.015.
            if(Vector2.Distance(position1, _myRectTransform.pivot) > speed * 1.5f)
            {
                // The step is the normalized direction times speed, so the pivot moves the same
                // distance on every tick, however far away the target is.
                _myRectTransform.pivot += ((position1 - _myRectTransform.pivot).normalized*speed);
            }
            else
            {
                _myRectTransform.pivot = position1;
                _sens1 = false;
            }
        }
        else
        {
            if (Vector2.Distance(position2, _myRectTransform.pivot) > speed*1.5f)
            {
                _myRectTransform.pivot += ((position2 - _myRectTransform.pivot).normalized*speed);
            }
            else
            {
                _myRectTransform.pivot = position2;
                _sens1 = true;
            }
        }
        
    }
}
