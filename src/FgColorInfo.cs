/*
 * Editor-side foreground-colour span: the range with its colour string.
 */
using ELLEDEX.Business.Model.Basic;

namespace ELLEDEX.Mind.FormulaLib.Commons
{
    public class FgColorInfo
    {
        public Range Range { get; set; }

        public string FColor { get; set; }
    }
}
