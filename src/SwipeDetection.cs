using UnityEngine;

/// <summary>
/// A touch that goes down at one point and up at another at least minSwipeDistance away is a
/// swipe: onSwipeCallback gets the movement.
/// </summary>
public class SwipeDetection : MonoBehaviour
{
    public delegate void SwipeCallback(Vector2 swipeMovement);
    public SwipeCallback onSwipeCallback;

    public float minSwipeDistance = 50f;

    private Vector3 _startPosition;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            _startPosition = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0))
        {
            Vector2 swipeMovement = new Vector2(Input.mousePosition.x - _startPosition.x, Input.mousePosition.y - _startPosition.y);
            if (swipeMovement.magnitude >= minSwipeDistance && onSwipeCallback != null)
            {
                onSwipeCallback(swipeMovement);
            }
        }
    }
}
