// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ReportUtility.Interop
{
    public partial class ReportText
    {
        public string GetText() { return Text; }

        public void SetText(string value) { Text = value; }
    }
}
