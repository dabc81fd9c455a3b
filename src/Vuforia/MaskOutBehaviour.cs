/*
 * When Vuforia is enabled at start, replaces every material slot on this object's renderer with
 * the shared maskMaterial.
 */
using UnityEngine;

namespace Vuforia
{
    public class MaskOutBehaviour : MaskOutAbstractBehaviour
    {
        void Start()
        {
            if (VuforiaRuntimeUtilities.IsVuforiaEnabled())
            {

                var renderer = GetComponent<Renderer>();
                int materialCount = renderer.materials.Length;

                // A single slot is set directly. For several slots, an array of the same length is
                // filled, so the number of slots stays the same.
                if (materialCount == 1)
                {
                    renderer.sharedMaterial = maskMaterial;
                }
                else
                {
                    Material[] maskMaterials = new Material[materialCount];
                    for (int i = 0; i < materialCount; i++)
                    {
                        maskMaterials[i] = maskMaterial;
                    }
                    renderer.sharedMaterials = maskMaterials;
                }
            }
        }
    }
}
