/*
 * One formula read from a stored formula list: its LaTeX text and its position.
 */
namespace ELLEDEX.Mind.FormulaLib.Commons
{
    public class FormulaContentInfo
    {
        public string Latex { get; set; }

        public int Index { get; set; }
    }
}
