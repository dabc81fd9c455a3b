/*
 * Concrete component for Vuforia's multi-target behaviour; it adds nothing itself.
 */
namespace Vuforia
{
    public class MultiTargetBehaviour : MultiTargetAbstractBehaviour
    {
    }
}
