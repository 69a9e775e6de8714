// Stand-in of the report utility interop (see README): an in-memory report of sections, texts, images, links and tables, written out as XML.
using System.Xml.Linq;

namespace Melmedex.ReportUtility.Interop
{
    /// <summary>A paragraph of text.</summary>
    public partial class ReportText : ReportItem
    {
        public ReportText(string name, string text) : base(name) { Text = text; }

        public string Text { get; set; }

        public override XElement ToXml()
        {
            XElement element = base.ToXml();
            element.Value = Text ?? string.Empty;
            return element;
        }
    }
}
