// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Views
{
    /// <summary>A view that shows a table model in a grid.</summary>
    public partial class TableView : View
    {
        public TableView() { }

        public TableView(string name) : base(name) { }
    }
}
