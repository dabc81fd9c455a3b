/*
 * When Vuforia is enabled, Awake destroys this object's MeshRenderer and removes its child holding
 * the 3D text.
 */
using UnityEngine;

namespace Vuforia
{
    public class TurnOffWordBehaviour : MonoBehaviour
    {
        void Awake()
        {
            if (VuforiaRuntimeUtilities.IsVuforiaEnabled())
            {
                var renderer = GetComponent<MeshRenderer>();
                Destroy(renderer);

                // Remove the child holding the 3D text
                var textChild = transform.Find("Text");
                if (textChild != null)
                {
                    Destroy(textChild.gameObject);
                }
            }
        }
    }
}
