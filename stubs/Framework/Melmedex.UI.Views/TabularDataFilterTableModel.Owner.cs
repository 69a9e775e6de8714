// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Views
{
    public partial class TabularDataFilterTableModel
    {
        public TabularDataFilterTableModel() { }

        /// <summary>A filter table shows the filter rows of the tabular data table model that owns it.</summary>
        public TabularDataFilterTableModel(TableModel owner)
        {
            Owner = owner;
            UIState = new TableViewUIState();
        }

        public TableModel Owner { get; private set; }
    }
}
