using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// Every material slot gets the mask material; the slot count is kept, so a multi-material mesh
    /// is masked whole.
    /// </summary>
    public class MaskOutBehaviour : MaskOutAbstractBehaviour
    {
        void Start()
        {
            if (VuforiaRuntimeUtilities.IsVuforiaEnabled())
            {

                var renderer = GetComponent<Renderer>();
                int len = renderer.materials.Length;

                if (len == 1)
                {
                    renderer.sharedMaterial = maskMaterial;
                }
                else
                {
                    Material[] val = new Material[len];
                    for (int i = 0; i < len; i++)
                    {
                        val[i] = maskMaterial;
                    }
                    renderer.sharedMaterials = val;
                }
            }
        }
    }
}
