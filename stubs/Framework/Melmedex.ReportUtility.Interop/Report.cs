// Stand-in of the report utility interop (see README): an in-memory report of sections, texts, images, links and tables, written out as XML.
using System.Xml.Linq;

namespace Melmedex.ReportUtility.Interop
{
    /// <summary>A report of the project: its root section and the file it is written to.</summary>
    public partial class Report
    {
        private readonly ReportSection _root;
        private string _filePath;

        public Report(string filePath) : this(filePath, new ReportSection()) { }

        public Report(string filePath, ReportSection root)
        {
            _filePath = filePath;
            _root = root;
        }

        public ReportSection GetRootSection() { return _root; }

        public string GetFilePath() { return _filePath; }

        public string GenerateReportXml()
        {
            return new XElement("report", _root.ToXml()).ToString();
        }
    }
}
