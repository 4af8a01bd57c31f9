/*
 * Editor-side link span: the link text and range, its optional path, node id and URI, and
 * whether its target is lost.
 */
using ELLEDEX.Business.Model.Basic;

namespace ELLEDEX.Mind.FormulaLib.Commons
{
    public class LinkInfo
    {
        public string Link { get; set; }

        public Range LinkRange { get; set; }

        public string LinkPath { get; set; }

        public string LinkNodeId { get; set; }

        public string LinkUri { get; set; }

        public bool Lost { get; set; }

        public LinkInfo(string link, Range linkRange)
        {
            this.Link = link;
            this.LinkRange = linkRange;
        }
    }
}
