// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ReportUtility.Interop
{
    public partial class ReportImage
    {
        public string GetSourceLocation() { return FileName; }

        public void SetSourceLocation(string value) { FileName = value; }
    }
}
