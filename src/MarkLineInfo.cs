/*
 * Editor-side line-mark span: the range with its underline and strike-through flags.
 */
using ELLEDEX.Business.Model.Basic;

namespace ELLEDEX.Mind.FormulaLib.Commons
{
    public class MarkLineInfo
    {
        public Range Range { get; set; }

        public bool UnderLineExist { get; set; }

        public bool StrikeThroughExist { get; set; }

        public MarkLineInfo(Range range, bool underLineExist, bool strikeThroughExist)
        {
            this.Range = range;
            this.UnderLineExist = underLineExist;
            this.StrikeThroughExist = strikeThroughExist;
        }
    }
}
