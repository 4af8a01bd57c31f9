/*
 * Stored link span, and the JSON shape of one entry in a link list: the link text and range, its
 * optional path, node id and URI, and whether its target is lost.
 */
using ELLEDEX.Business.Model.Basic;

namespace ELLEDEX.Business.Model.Link
{
    public class LinkModel
    {
        public string LinkText { get; set; }

        public Range LinkRange { get; set; }

        public string LinkPath { get; set; }

        public string LinkNodeId { get; set; }

        public string LinkUri { get; set; }

        public bool LinkIsLost { get; set; }

        public LinkModel()
        {
        }
    }
}
