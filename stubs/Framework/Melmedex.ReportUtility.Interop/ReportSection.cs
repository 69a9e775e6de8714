// Stand-in of the host framework (see README): the host report library, as an in-memory tree of report items.
using System.Collections.Generic;

namespace Melmedex.ReportUtility.Interop
{
    /// <summary>A section of a report: its items, in order.</summary>
    public partial class ReportSection : ReportItem
    {
        private readonly List<ReportItem> children = new List<ReportItem>();

        public ReportSection() : base(string.Empty) { }

        public ReportSection(string name) : base(name) { }

        public void AddChild(ReportItem item) { children.Add(item); }

        public void AddChild(ReportItem item, int index) { children.Insert(index, item); }

        public void RemoveChild(int index) { children.RemoveAt(index); }

        public ReportItem GetChild(int index) { return children[index]; }

        public int GetChildCount() { return children.Count; }
    }
}
