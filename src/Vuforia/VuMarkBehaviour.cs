/*
 * Concrete component for Vuforia's VuMark behaviour; it adds nothing itself.
 */
namespace Vuforia
{
    public class VuMarkBehaviour : VuMarkAbstractBehaviour
    {
    }
}
