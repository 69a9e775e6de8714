// Stand-in of the report utility interop (see README): an in-memory report of sections, texts, images, links and tables, written out as XML.
using System.Collections.Generic;
using System.Xml.Linq;

namespace Melmedex.ReportUtility.Interop
{
    /// <summary>A section of a report: its items in order.</summary>
    public partial class ReportSection : ReportItem
    {
        private readonly List<ReportItem> _children = new List<ReportItem>();

        public ReportSection() { }

        public ReportSection(string name) : base(name) { }

        public void AddChild(ReportItem child) { _children.Add(child); }

        public IList<ReportItem> Children { get { return _children; } }

        public override XElement ToXml()
        {
            XElement element = base.ToXml();
            foreach (ReportItem child in _children) element.Add(child.ToXml());
            return element;
        }
    }
}
