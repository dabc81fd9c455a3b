/*
 * Scores a spawned object when it touches the collider named RokCollider. The parent's name gives
 * the lane the object came down in, and the current lane from RokAnimationControl decides between
 * GoodPoint with an explosion and LoseLife. The ground marker Spawner put in goPositionPrevision
 * is destroyed on that hit. Touching DestructorCollider removes the object after one second.
 */
using UnityEngine;

public class OrangeBehaviour : MonoBehaviour
{
    public GameObject goExplosionParticles;    
    [HideInInspector]
    public GameObject goPositionPrevision;

    void Start()
    {

    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider collide)
    {
        if (collide.name == "RokCollider")
        {
            Destroy(goPositionPrevision);
            // With state None, no case matches, so nothing is scored and only the marker is
            // removed.
            switch (RikRokGameManager.instance.rokAnimatorControl.GetAnimationRokState())
            {
                case RokAnimationControl.AnimationRokState.Center:
                    // Lanes are matched by substring in the parent's name, so spawn point names
                    // must contain center, left or right.
                    if (transform.parent.name.Contains("center"))
                    {
                        GoodFinished();
                    }
                    else
                    {
                        RikRokGameManager.instance.LoseLife();
                    }
                    break;
                case RokAnimationControl.AnimationRokState.Left:
                    if (transform.parent.name.Contains("left"))
                    {
                        GoodFinished();
                    }
                    else
                    {
                        RikRokGameManager.instance.LoseLife();
                    }
                    break;
                case RokAnimationControl.AnimationRokState.Right:
                    if (transform.parent.name.Contains("right"))
                    {
                        GoodFinished();
                    }
                    else
                    {
                        RikRokGameManager.instance.LoseLife();
                    }
                    break;
            }
        }
        else if (collide.name == "DestructorCollider")
        {
            Destroy(gameObject, 1);
        }
    }

    void GoodFinished()
    {
        RikRokGameManager.instance.GoodPoint();

        goExplosionParticles.SetActive(true);
        Renderer rend = GetComponent<Renderer>();
        if (rend != null)
        {
            rend.enabled = false;
        }
        // The object is hidden at once but kept for one second, which gives goExplosionParticles
        // time to show.
        Destroy(gameObject, 1);
    }
}
