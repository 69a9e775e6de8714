// Stand-in of the report utility interop (see README): an in-memory report of sections, texts, images, links and tables, written out as XML.
using System.Xml.Linq;

namespace Melmedex.ReportUtility.Interop
{
    /// <summary>An item of a report: its name, id and the anchor that links point at.</summary>
    public partial class ReportItem
    {
        private string _name;
        private string _id;
        private string _anchorId;

        public ReportItem() : this(string.Empty) { }

        public ReportItem(string name) { _name = name ?? string.Empty; }

        public string GetName() { return _name; }

        public void SetName(string name) { _name = name; }

        public void SetId(string id) { _id = id; }

        public string GetAnchorId() { return _anchorId; }

        public void SetAnchorId(string anchorId) { _anchorId = anchorId; }

        /// <summary>The item as an element of the report's XML.</summary>
        public virtual XElement ToXml()
        {
            XElement element = new XElement(GetType().Name.Replace("Report", string.Empty).ToLowerInvariant(), new XAttribute("name", _name));
            if (_id != null) element.Add(new XAttribute("id", _id));
            if (_anchorId != null) element.Add(new XAttribute("anchor", _anchorId));
            return element;
        }
    }
}
