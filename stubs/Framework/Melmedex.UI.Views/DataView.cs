// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Views
{
    /// <summary>The table view of the entities' properties. The start shows no window: its control stays hidden.</summary>
    public partial class DataView : View
    {
        /// <summary>The view's window (no real window in the start).</summary>
        public sealed class ViewControl
        {
            public bool Visible { get; set; }
        }

        public DataView() { Control = new ViewControl(); }

        public ViewControl Control { get; private set; }
        public TreeTableAdapter TableModel { get; set; }
        public string TabText { get; set; }
    }
}
