/*
 * Horizontal alignment of the text in a table cell.
 */
namespace ELLEDEX.Business.Model.Table
{
    public enum CellHorizontalAlignment
    {
        Left,
        Center,
        Right,
        Justify
    }
}
