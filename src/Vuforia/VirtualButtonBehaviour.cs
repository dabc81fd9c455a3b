/*
 * Concrete component for Vuforia's virtual button behaviour; it adds nothing itself.
 */
namespace Vuforia
{
    public class VirtualButtonBehaviour : VirtualButtonAbstractBehaviour
    {
    }
}
