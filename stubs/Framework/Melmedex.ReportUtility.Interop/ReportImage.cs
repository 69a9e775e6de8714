// Stand-in of the host framework (see README): the host report library, as an in-memory tree of report items.
namespace Melmedex.ReportUtility.Interop
{
    public partial class ReportImage : ReportItem
    {
        private string sourceLocation;

        public ReportImage(string name, string sourceLocation) : base(name) { this.sourceLocation = sourceLocation; }

        public string GetSourceLocation() { return sourceLocation; }

        public void SetSourceLocation(string value) { sourceLocation = value; }
    }
}
