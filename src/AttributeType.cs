/*
 * Kinds of formatting span that an editing change can touch.
 */
namespace ELLEDEX.Mind.FormulaLib.Commons
{
    public enum AttributeType
    {
        Foreground,
        Background,
        Markline,
        Font
    }
}
