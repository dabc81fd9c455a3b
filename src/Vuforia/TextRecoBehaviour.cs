/*
 * Concrete component for Vuforia's text recognition behaviour; it adds nothing itself.
 */
namespace Vuforia
{
    public class TextRecoBehaviour : TextRecoAbstractBehaviour
    {
    }
}
