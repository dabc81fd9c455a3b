/*
 * Concrete Vuforia configuration type; it adds nothing to its base.
 */
namespace Vuforia
{
    public class VuforiaConfiguration : VuforiaAbstractConfiguration
    {
    }
}
