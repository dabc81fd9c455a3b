/*
 * Tracks which of three lanes, Left, Center or Right, a character is in and passes that index to
 * the Animator's integer parameter Etat. Arrow keys and swipes step the index by one, clamped to
 * Left through Right. GetAnimationRokState exposes the lane for scoring. Start places the
 * character in Center and turns off root motion after 1.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RokAnimationControl : MonoBehaviour
{
    public enum AnimationRokState
    {
        None = 0,
        Left = 1,
        Center = 2,
        Right = 3
    };

    public Animator animator;
    public SwipeDetection swipeDetector;
    private int _idxAnim;

    public AnimationRokState GetAnimationRokState()
    {
        // The value is None only until Start or a first click moves it into the range 1 to 3.
        return (AnimationRokState)_idxAnim;
    }

    public void ClickLeft()
    {
        // From Left, another left click leaves the index at Left; ClickRight clamps the same way
        // at Right.
        _idxAnim--;
        if (_idxAnim < (int)AnimationRokState.Left)
        {
            _idxAnim = (int)AnimationRokState.Left;
        }
        animator.SetInteger("Etat", _idxAnim);
    }

    public void ClickRight()
    {
        _idxAnim++;
        if (_idxAnim > (int)AnimationRokState.Right)
        {
            _idxAnim = (int)AnimationRokState.Right;
        }
        animator.SetInteger("Etat", _idxAnim);
    }

    // Use this for initialization
    void Start()
    {
        _idxAnim = (int)AnimationRokState.Center;
        animator.SetInteger("Etat", _idxAnim);

        StartCoroutine("DisableApplyRootMotionAfterFirstSteps");
        swipeDetector.onSwipeCallback += OnSwipeCallback;
    }

    IEnumerator DisableApplyRootMotionAfterFirstSteps()
    {
        yield return new WaitForSeconds(1.5f);
        animator.applyRootMotion = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            ClickLeft();
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            ClickRight();
        }
    }

    private void OnSwipeCallback(Vector2 swipeMovement)
    {
        // Any swipe with an x that is not above zero, including a purely vertical one, counts as
        // left.
        if (swipeMovement.x > 0)
        {
            ClickRight();
        }
        else
        {
            ClickLeft();
        }
    }
}
