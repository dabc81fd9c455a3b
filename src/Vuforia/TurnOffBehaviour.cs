/*
 * When Vuforia is enabled, Awake destroys this object's MeshRenderer and MeshFilter, so its mesh
 * is not drawn at runtime.
 */
using UnityEngine;

namespace Vuforia
{
    public class TurnOffBehaviour : TurnOffAbstractBehaviour
    {
        void Awake()
        {
            if (VuforiaRuntimeUtilities.IsVuforiaEnabled())
            {
                var renderer = GetComponent<MeshRenderer>();
                Destroy(renderer);

                var meshFilter = GetComponent<MeshFilter>();
                Destroy(meshFilter);
            }
        }
    }
}
