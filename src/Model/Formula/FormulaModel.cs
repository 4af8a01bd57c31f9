/*
 * One entry of a stored formula list; the member names are the JSON keys of that list.
 */
namespace ELLEDEX.Business.Model.Formula
{
    public class FormulaModel
    {
        public string formulaLatex { get; set; }

        public int formulaLocation { get; set; }
    }
}
