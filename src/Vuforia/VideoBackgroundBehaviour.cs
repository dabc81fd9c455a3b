/*
 * Concrete video background component; it needs a Camera on the same object.
 */
using UnityEngine;

namespace Vuforia
{
    [RequireComponent(typeof(Camera))]
    public class VideoBackgroundBehaviour : VideoBackgroundAbstractBehaviour
    {
    }
}
