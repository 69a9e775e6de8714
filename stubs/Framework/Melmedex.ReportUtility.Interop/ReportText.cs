// Stand-in of the host framework (see README): the host report library, as an in-memory tree of report items.
namespace Melmedex.ReportUtility.Interop
{
    public partial class ReportText : ReportItem
    {
        private string text;

        public ReportText(string name, string text) : base(name) { this.text = text; }

        public string GetText() { return text; }

        public void SetText(string value) { text = value; }
    }
}
