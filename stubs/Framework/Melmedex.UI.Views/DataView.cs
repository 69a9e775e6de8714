// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Views
{
    /// <summary>The outline view of a workpage; it shows a tree (through its adapter).</summary>
    public partial class DataView : TableView
    {
        /// <summary>The tree the view shows: the table model it shows, an adapter over the tree.</summary>
        public TreeTableAdapter Model { get { return TableModel as TreeTableAdapter; } set { TableModel = value; } }

        public void UnhookViewModel(ViewModel model)
        {
            if (ReferenceEquals(Model, model)) Model = null;
            if (ReferenceEquals(TableModel, model)) TableModel = null;
        }
    }

    /// <summary>A view that shows a table model.</summary>
    public partial class TableView : View
    {
        public TableModel TableModel { get; set; }
        public bool ProcessGroups { get; set; }

        public virtual void UnhookViewModel(ViewModel model)
        {
            if (ReferenceEquals(TableModel, model)) TableModel = null;
        }
    }

    /// <summary>The properties view of a workpage.</summary>
    public partial class PropertyView : TableView
    {
    }
}
