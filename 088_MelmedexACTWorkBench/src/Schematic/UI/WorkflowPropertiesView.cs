/*
 * Shows the properties of the block selected in the workflow builder as a two-column table without
 * row or column headers. On each SelectionChanged it passes the selection to its
 * WorkflowTableModel, which rebuilds the rows, then notifies the model's observers and refreshes.
 */
using Melmedex.UI.Attributes;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.Core.Locale;
using Melmedex.Utilities.Table;

namespace Melmedex.ACT.WorkBench.Schematic.UI
{
	[RegisterView(ViewName, ViewCategory.None)]
	public class WorkflowPropertiesView : TableView {
		public const string ViewName = "ACTWorkflowProperties";
		public const string ViewTitle = "Properties";

        protected override string DefaultTabText { get { return ViewMenuText; } }

        public override string ViewMenuText {
            get {
                return ViewTitle;
            }
        }

        public WorkflowPropertiesView(string name)
            : base (name) {
        }

        protected override void Initialize() {
            base.Initialize();
            _tabText = Message.Format(ViewTitle);
            // Requires the builder view to be present in the workspace when this view initializes,
            // and the model to be a WorkflowTableModel.
            var builder = Workspace.GetView("ACTWorkflowBuilder") as WorkflowBuilderView;
            builder.SelectionChanged += Builder_SelectionChanged;
            GridView.ColumnHeadersVisible = false;
            GridView.RowHeadersVisible = false;
            GridView.CellMouseDoubleClick += GridView_CellMouseDoubleClick;
        }

        private void GridView_CellMouseDoubleClick(object sender, GridViewCellMouseClickEventArgs args) {
            var cell = args.Cell;
        }

        private void Builder_SelectionChanged(object sender, BuilderSelectionEventArgs e) {
            var block = e.Selection;
            (Model as WorkflowTableModel).SetSelection(block);
            this.Model.NotifyObservers(new ViewModelEvent(ViewModelEvent.UPDATE, Name));
			Refresh();
        }

		protected internal override void InitializeForWorkspace() {
            base.InitializeForWorkspace();
        }
	}
}
