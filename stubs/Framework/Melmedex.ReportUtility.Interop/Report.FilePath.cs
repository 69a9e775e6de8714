// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ReportUtility.Interop
{
    public partial class Report
    {
        public Report() : this(null) { }

        public void setFilePath(string value) { _filePath = value; }
    }
}
