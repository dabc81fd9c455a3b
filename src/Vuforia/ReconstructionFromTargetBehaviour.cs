/*
 * Concrete component for Vuforia's reconstruction-from-target behaviour; it adds nothing itself.
 */
namespace Vuforia
{
    public class ReconstructionFromTargetBehaviour : ReconstructionFromTargetAbstractBehaviour
    {
    }
}
