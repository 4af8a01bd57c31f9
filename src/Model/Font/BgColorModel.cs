/*
 * Stored background-colour span: the range with its colour string.
 */
using ELLEDEX.Business.Model.Basic;

namespace ELLEDEX.Business.Model.Font
{
    public class BgColorModel
    {
        public Range Range { get; set; }

        public string BColor { get; set; }
    }
}
