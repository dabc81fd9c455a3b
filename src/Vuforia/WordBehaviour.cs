namespace Vuforia
{
    /// <summary>
    /// Adds nothing to WordAbstractBehaviour; all behaviour comes from the base class.
    /// </summary>
    public class WordBehaviour : WordAbstractBehaviour
    {
    }
}
