// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ReportUtility.Interop
{
    public partial class ReportTableValue
    {
        private string _iconAlternateText;

        public string GetIconSourceLocation() { return _iconSource; }

        public string GetIconAlternateText() { return _iconAlternateText; }

        public void SetIconAlternateText(string value) { _iconAlternateText = value; }
    }
}
