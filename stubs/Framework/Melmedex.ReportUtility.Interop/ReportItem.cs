// Stand-in of the host framework (see README): the host report library, as an in-memory tree of report items.
namespace Melmedex.ReportUtility.Interop
{
    /// <summary>An item of a report: a section, text, table, image or link, by its name.</summary>
    public abstract partial class ReportItem
    {
        private string name;

        protected ReportItem(string name) { this.name = name ?? string.Empty; }

        public string GetName() { return name; }

        public void SetName(string value) { name = value ?? string.Empty; }
    }
}
