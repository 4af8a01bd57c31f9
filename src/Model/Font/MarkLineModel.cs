/*
 * Stored line-mark span: the range with its underline and strike-through flags.
 */
using ELLEDEX.Business.Model.Basic;

namespace ELLEDEX.Business.Model.Font
{
    public class MarkLineModel
    {
        public Range Range { get; set; }

        public bool UnderLineExist { get; set; }

        public bool StrikeThroughExist { get; set; }

        public MarkLineModel(Range range, bool underLineExist, bool strikeThroughExist)
        {
            this.Range = range;
            this.UnderLineExist = underLineExist;
            this.StrikeThroughExist = strikeThroughExist;
        }
    }
}
