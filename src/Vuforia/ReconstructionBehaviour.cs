/*
 * Concrete component for Vuforia's reconstruction behaviour; it adds nothing itself.
 */
namespace Vuforia
{
    public class ReconstructionBehaviour : ReconstructionAbstractBehaviour
    {
    }
}
