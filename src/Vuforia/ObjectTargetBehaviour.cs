/*
 * Concrete component for Vuforia's object-target behaviour; it adds nothing itself.
 */
namespace Vuforia
{
    public class ObjectTargetBehaviour : ObjectTargetAbstractBehaviour
    {
    }
}
