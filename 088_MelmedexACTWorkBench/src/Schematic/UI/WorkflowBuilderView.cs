/*
 * Hosts the workflow preview diagram: a single grid block at diagram position (0,0) with one
 * column, whose row 0 holds the task group cell and each later row one task cell. AddTaskGroup
 * creates that grid block, AddTask appends rows to it, and GetWorkflowBlocks reads its builder
 * cells back; each of them assumes the diagram holds that one block. Cell selection in the grid is
 * raised again as SelectionChanged, which the properties view uses to fill its table. Initialize
 * runs at construction and again when the view is placed in a workspace.
 */
using Melmedex.UI.Attributes;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.Core.Locale;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Melmedex.ACT.WorkBench.Schematic.UI
{
    [RegisterView(ViewName, ViewCategory.None)]
    public class WorkflowBuilderView : View
    {
        public event EventHandler<BuilderSelectionEventArgs> SelectionChanged;

        public const string ViewName = "ACTWorkflowBuilder";
        public const string ViewTitle = "Workflow Preview";

        protected override string DefaultTabText { get { return ViewMenuText; } }

        private TableLayoutPanel _mainPanel;
        private Diagram _diagram;

        public override string ViewMenuText {
            get {
                return ViewTitle;
            }
        }

        public WorkflowBuilderView(string name)
            : base(name) {

            Initialize();
        }

        private void Initialize() {
            _tabText = Message.Format(ViewTitle);

            // On a later run the panel already exists, so only the diagram's blocks are cleared
            // and the controls are kept.
            if (_mainPanel == null) {
                _mainPanel = new TableLayoutPanel();
                _mainPanel.Rows.Add(TableLayoutSizeType.Fill, 100);
                _mainPanel.Columns.Add(TableLayoutSizeType.Fill, 100);

                _diagram = new Diagram();
                // Only one selection at a time, so the selection handlers read just the first
                // selected cell.
                _diagram.MultiSelect = false;
                _diagram.ShowWhatsThisTriangles = true;
                _mainPanel.Controls.Add(_diagram);
                Control = _mainPanel;
                ChildControls.Add(_diagram);
            } else
                _diagram.Clear();
			
            // Expands the toolbox "Workflow" group that holds the builder's add entries, and
            // refreshes it so their enabled states are recomputed.
            var toolboxView = Workspace.GetView("Toolbox") as ToolboxView;
            if (toolboxView != null) {
                toolboxView.SetIsExpanded("Workflow", true);
                toolboxView.Refresh();
            }
        }

		public List<object> GetWorkflowBlocks()
		{
			var blocks = new List<object>();

            // Returns an empty list unless exactly one grid block exists; cells that are not
            // builder blocks are skipped.
            if (_diagram.Blocks.Count() == 1) {
                var masterBlock = _diagram.Blocks[0, 0] as DiagramGridBlock;

                foreach (var cell in masterBlock.Cells) {
                    WorkflowBuilderBlock block = cell as WorkflowBuilderBlock;
                    if (block != null)
                        blocks.Add(block);
                }
            }

            return blocks;
		}
		
        private void _diagram_BlockSelectionChanged(object sender, DiagramBlockSelectionChangedEventArgs args) {
            if (SelectionChanged != null) {
                DiagramGridBlock block = args.CurrentlySelectedBlocks.Length == 0 ? null : args.CurrentlySelectedBlocks[0] as DiagramGridBlock;
                if (block != null) {
                    SelectionChanged(this, new BuilderSelectionEventArgs(block.SelectedCells[0] as WorkflowBuilderBlock));
                } else {
                    SelectionChanged(this, new BuilderSelectionEventArgs(null));
                }
            }
		}

        internal void AddTaskGroup() {
            DiagramGridBlock masterBlock = new DiagramGridBlock();
            // Subscribed before any cell is added, so selecting the task group cell already raises
            // SelectionChanged.
            masterBlock.CellSelectionChanged += MasterBlock_CellSelectionChanged;
            masterBlock.AddRow();
            masterBlock.AddColumn();

            TaskGroupBuilderBlock taskGroup = new TaskGroupBuilderBlock();
            // With one row and one column just added, the task group lands in cell (0, 0).
            masterBlock.Cells.AddCell(taskGroup, masterBlock.Rows.Count - 1, masterBlock.Columns.Count - 1);
            // Stored at position (0,0), where AddTask and GetWorkflowBlocks look it up; from here
            // on TaskGroupExists is true and the toolbox offers tasks instead of groups.
            _diagram.Blocks.AddBlock(masterBlock, 0, 0);
        }

        private void MasterBlock_CellSelectionChanged(object sender, DiagramGridBlockCellSelectionChangedEventArgs args) {
            if (SelectionChanged != null) {
                var cells = args.CurrentlySelectedCells;
                // An empty cell selection sends null, which leaves the properties table empty.
                var block = cells.Length == 0 ? null : cells[0] as WorkflowBuilderBlock;

                SelectionChanged(this, new BuilderSelectionEventArgs(block));
            }
        }

        internal void AddTask()
        {
            // Does nothing until a task group exists. Example: with the group and one task
            // present, AddRow makes Rows.Count 3 and the new task goes to row 2, column 0.
            if (_diagram.Blocks.Count() == 1) {
                var masterBlock = _diagram.Blocks[0, 0] as DiagramGridBlock;

                TaskBuilderBlock task = new TaskBuilderBlock();
                masterBlock.AddRow();
                masterBlock.Cells.AddCell(task, masterBlock.Rows.Count - 1, masterBlock.Columns.Count - 1);

                UpdateDiagramBlockHeight(masterBlock);
            }
        }

		/// <summary>
		/// DiagramGridBlock does not implement its height correctly. Since these internal calls
		/// are necessary to update the block's height to make room for our cell, we must resort
		/// to taking them through reflection.
		/// </summary>
		private void UpdateDiagramBlockHeight(DiagramBlock masterBlock)
		{
			// Both members are looked up by name; if either lookup fails, GetMethod returns null
			// and the call throws. The block's cached size is invalidated before the diagram
			// height check so the check can measure the block with its new row.
			masterBlock.GetType().GetMethod("MarkCachedSizeInavlid",
				BindingFlags.NonPublic | BindingFlags.Instance).Invoke(masterBlock, null);

            DiagramBlockCollection blocks = _diagram.Blocks;
            blocks.GetType().GetMethod("CheckDiagramHeight",
                BindingFlags.NonPublic | BindingFlags.Instance).Invoke(blocks, null);
		}

        protected internal override void InitializeForWorkspace() {
            base.InitializeForWorkspace();
            // Runs Initialize again now that the view has a workspace, which clears the diagram
            // and re-expands the toolbox group.
            Initialize();
        }

        internal bool TaskGroupExists()
        {
            // True once any block is on the diagram; the Clear in Initialize sets it back to
            // false.
            return _diagram.Blocks.Count() > 0;
        }
    }
}
