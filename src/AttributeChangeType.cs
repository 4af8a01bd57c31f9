/*
 * Formatting changes that a selection's state reports through CustomAttribute.AttributeChanged.
 */
namespace ELLEDEX.Mind.FormulaLib.Commons
{
    /// <summary>
    /// Each value names one edit; the tests map ForegroundColor, BackgroundColor and
    /// FontMarkLineStrikeThrough to their own span kinds, FontSizeDecrease to Font, and Alignment
    /// also to Foreground.
    /// </summary>
    public enum AttributeChangeType
    {
        FontName,
        FontSize,
        FontSizeIncrease,
        FontSizeDecrease,
        FontStyleBold,
        FontStyleItalic,
        FontMarkLineUnderline,
        FontMarkLineStrikeThrough,
        ForegroundColor,
        BackgroundColor,
        ContentColor,
        BorderColor,
        Alignment,
        HorizontalAlignment,
        VerticalAlignment,
        RowHeight,
        ColumnWidth,
        BorderShape,
        ApplyToAllCell,
        /// <summary>
        /// OnFitRowHeight and OnFitColumnWidth raise these two, and FitToColumnWidth still arrives
        /// while NeedSendChangedMessage is false.
        /// </summary>
        FitToRowHeight,
        FitToColumnWidth
    }
}
