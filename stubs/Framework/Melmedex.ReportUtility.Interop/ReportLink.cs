// Stand-in of the report utility interop (see README): an in-memory report of sections, texts, images, links and tables, written out as XML.
using System.Xml.Linq;

namespace Melmedex.ReportUtility.Interop
{
    /// <summary>A link to another item of the report ("#anchor") or to a file.</summary>
    public partial class ReportLink : ReportItem
    {
        public ReportLink(string text, string target) : base(text) { Target = target; }

        public string Target { get; private set; }

        public override XElement ToXml()
        {
            XElement element = base.ToXml();
            element.Add(new XAttribute("href", Target ?? string.Empty));
            return element;
        }
    }
}
