// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Views
{
    /// <summary>The view of the host that shows the tables of a tabular data object (its model: a tabular data
    /// table model). The stand-in draws nothing.</summary>
    [RegisterView("TabularDataView", ViewCategory.Output)]
    public partial class TabularView : TableView
    {
        public TabularView() { }

        /// <summary>The view of the host's "TabularDataView" pane (the workpages that list it).</summary>
        public TabularView(string name) : base(name) { }
    }
}
