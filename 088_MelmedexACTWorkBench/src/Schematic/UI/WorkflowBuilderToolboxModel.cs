/*
 * Supplies the toolbox "Workflow" group for the workflow builder: one entry that adds a task group
 * and one that adds a task, with only one of the two enabled at a time. Entries looks up the
 * builder view of the active workspace on each read and enables the task entry only once a task
 * group exists, so a group has to be added before any task. Double-clicking an entry dispatches on
 * its tag to the builder view, then refreshes the toolbox so Entries runs again and the enabled
 * states flip. IsActive decides from the focused view and the workspace layout whether the group
 * is shown.
 */
using Melmedex.Core.Locale;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using System;
using System.Collections.Generic;

namespace Melmedex.ACT.WorkBench.Schematic.UI
{
    [ToolboxModel()]
    public class WorkflowBuilderToolboxModel : IToolboxModel2 {
        /// <summary>
        /// Layout name that IsActive requires when the toolbox, the builder or the properties view
        /// has focus.
        /// </summary>
        public const string WorkflowBuilderLayoutName = "ACTBuilderLayout";
        private WorkflowEntry _taskGroupEntry;
        private WorkflowEntry _taskEntry;
        public WorkflowBuilderToolboxModel() {
			
            _taskGroupEntry = new WorkflowEntry(Message.Format("Add a task group..."), "Workflow", "taskgroup");
            _taskGroupEntry.ShowInToolBoxByDefault = true;
            _taskGroupEntry.Enabled = true;
            _taskEntry = new WorkflowEntry(Message.Format("Add a task..."), "Workflow", "task");
            _taskEntry.ShowInToolBoxByDefault = true;
            // Starts disabled because a new builder has no task group yet; Entries overwrites both
            // flags on every read.
            _taskEntry.Enabled = false;
        }

        List<string> _columnLabels = new List<string>();

        public List<string> ColumnLabels {
            get {
                return _columnLabels;
            }
        }

        public IToolboxEntry[] Entries {
            get {
                // With no builder view in the active workspace, the toolbox gets no entries from
                // this model.
                WorkflowBuilderView view = UIManager.Instance.GetActiveWorkspace().GetView("ACTWorkflowBuilder") as WorkflowBuilderView;
                if (view == null)
                    return new IToolboxEntry[] { };
                // Example: after "Add a task group..." is used once, TaskGroupExists is true, so
                // the group entry greys out and the task entry becomes usable.
                if (view.TaskGroupExists()) {
                    _taskEntry.Enabled = true;
                    _taskGroupEntry.Enabled = false;
                } else {
                    _taskEntry.Enabled = false;
                    _taskGroupEntry.Enabled = true;
                }

                return new IToolboxEntry[] { _taskGroupEntry, _taskEntry };
            }
        }

		public event EventHandler RequestedRefresh;

        public void AboutToShutDown() {
            _taskEntry = null;
            _taskGroupEntry = null;
        }

        public bool IsActive(ToolboxView toolboxView) {
            WorkflowBuilderView builderView = toolboxView.Workspace.GetView("ACTWorkflowBuilder") as WorkflowBuilderView;
            if (builderView == null)
                return false;

            if (!builderView.Control.Visible)
                return false;

            // Checked only after the builder view is known to exist and be visible; a missing or
            // hidden builder always hides the group.
            if (toolboxView.Workspace.ActiveView == builderView)
                return true;

            // Focus on the toolbox, the builder or the properties view keeps the group visible
            // only while the workspace uses the builder layout.
            if (toolboxView.Workspace.ActiveView != null &&
                (toolboxView.Workspace.ActiveView.Name == "Toolbox" ||
                toolboxView.Workspace.ActiveView.Name == "ACTWorkflowBuilder" ||
                toolboxView.Workspace.ActiveView.Name == "ACTWorkflowProperties"))
                return toolboxView.Workspace.Layout == WorkflowBuilderLayoutName;

            // With no view focused, or only a NullView, the group stays visible.
            if (toolboxView.Workspace.ActiveView == null || toolboxView.Workspace.ActiveView is NullView)
                return true;

            return false;
        }

        public void OnDragDrop(DragEventArgs args, ToolboxView toolboxView) {
        }

        public bool OnDragEnter(DragEventArgs args, ToolboxView toolboxView) {
            return false;
        }

        public void OnEntryDoubleClicked(IToolboxEntry entry, ToolboxView toolboxView) {
            WorkflowBuilderView view = toolboxView.Workspace.GetView("ACTWorkflowBuilder") as WorkflowBuilderView;

            // The tags come from the constructor, "taskgroup" and "task"; a missing or empty tag
            // returns early and skips the refresh.
            string tag = entry.Tag as string;
            if (string.IsNullOrEmpty(tag))
                return;

            switch(tag) {
                case "taskgroup":
                    view.AddTaskGroup();
                    break;
                case "task":
                    view.AddTask();
                    break;
            }

            //Refresh for greyout
            toolboxView.Refresh();
        }
	} 
}
