/*
 * Destroys every object whose collider enters this object's trigger.
 */
using UnityEngine;

public class DestructOnCollide : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider collide)
    {
        Destroy(collide.gameObject);
    }
}
