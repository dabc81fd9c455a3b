/*
 * Concrete component for Vuforia's surface behaviour; it adds nothing itself.
 */
namespace Vuforia
{
    public class SurfaceBehaviour : SurfaceAbstractBehaviour
    {
    }
}
