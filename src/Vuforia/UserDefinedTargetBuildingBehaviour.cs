/*
 * Concrete component for Vuforia's user-defined target building; it adds nothing itself.
 */
namespace Vuforia
{
    public class UserDefinedTargetBuildingBehaviour : UserDefinedTargetBuildingAbstractBehaviour
    {
    }
}
