/*
 * Stored foreground-colour span: the range with its colour string.
 */
using ELLEDEX.Business.Model.Basic;

namespace ELLEDEX.Business.Model.Font
{
    public class FgColorModel
    {
        public Range Range { get; set; }

        public string FColor { get; set; }
    }
}
