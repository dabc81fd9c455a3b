/*
 * Concrete component for Vuforia's prop behaviour; it adds nothing itself.
 */
namespace Vuforia
{
    public class PropBehaviour : PropAbstractBehaviour
    {
    }
}
