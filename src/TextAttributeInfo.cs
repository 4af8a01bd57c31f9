/*
 * Editor-side font span: the range with its font name, size and style.
 */
using ELLEDEX.Business.Model.Basic;

namespace ELLEDEX.Mind.FormulaLib.Commons
{
    public class TextAttributeInfo
    {
        public Range Range { get; set; }

        public string FName { get; set; }

        public double FSize { get; set; }

        public int FStyle { get; set; }
    }
}
