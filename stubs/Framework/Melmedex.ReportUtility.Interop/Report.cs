// Stand-in of the host framework (see README): the host report library, as an in-memory tree of report items.
namespace Melmedex.ReportUtility.Interop
{
    /// <summary>A report: its root section and the file it is written to.</summary>
    public partial class Report
    {
        private readonly ReportSection root = new ReportSection("Report");
        private string filePath;

        public ReportSection GetRootSection() { return root; }

        public string GetFilePath() { return filePath; }

        public void setFilePath(string value) { filePath = value; }
    }
}
