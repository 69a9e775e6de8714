// Stand-in of the report utility interop (see README): an in-memory report of sections, texts, images, links and tables, written out as XML.
using System.Xml.Linq;

namespace Melmedex.ReportUtility.Interop
{
    /// <summary>An image file shown in the report.</summary>
    public partial class ReportImage : ReportItem
    {
        public ReportImage(string name, string fileName) : base(name) { FileName = fileName; }

        public string FileName { get; private set; }

        public override XElement ToXml()
        {
            XElement element = base.ToXml();
            element.Add(new XAttribute("src", FileName ?? string.Empty));
            return element;
        }
    }
}
