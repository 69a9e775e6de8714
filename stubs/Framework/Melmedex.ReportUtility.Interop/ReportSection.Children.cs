// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ReportUtility.Interop
{
    public partial class ReportSection
    {
        public void AddChild(ReportItem item, int index) { _children.Insert(index, item); }

        public void RemoveChild(int index) { _children.RemoveAt(index); }

        public ReportItem GetChild(int index) { return _children[index]; }

        public int GetChildCount() { return _children.Count; }
    }
}
