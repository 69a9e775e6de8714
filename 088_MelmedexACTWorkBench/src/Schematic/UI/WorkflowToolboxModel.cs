/*
 * Adds a "Create a workflow..." entry to the toolbox "ACT" group, listed only while beta options
 * are shown. Double-clicking any entry invokes DefineNewWorkflowOperation, whichever entry was
 * clicked. IsActive shows the group next to the project schematic: that view has to exist and be
 * visible, after which the focused view and the "Schematic" layout decide.
 */
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic.View;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using System;
using System.Collections.Generic;

namespace Melmedex.ACT.WorkBench.Schematic.UI
{
    [ToolboxModel()]
    public class WorkflowToolboxModel : IToolboxModel2 {
        public WorkflowToolboxModel() {
			var newEntry = new WorkflowEntry(Message.Format("Create a workflow..."), "ACT", null);
			newEntry.ShowInToolBoxByDefault = true;
            _betaEntries.Add(newEntry);
        }

		/// <summary>
		/// Nothing is added to this list, so without beta options the group has no entries.
		/// </summary>
		List<IToolboxEntry> _defaultEntries = new List<IToolboxEntry>();
		List<IToolboxEntry> _betaEntries = new List<IToolboxEntry>();
        List<string> _columnLabels = new List<string>();

        public List<string> ColumnLabels {
            get {
                return _columnLabels;
            }
        }

        public IToolboxEntry[] Entries {
            get {
				// Builds a new array on each read, with the default entries first and the beta
				// entries after them.
				var entries = new List<IToolboxEntry>(_defaultEntries);
				if (OptionsHelper.ShowBetaOptions)
					entries.AddRange(_betaEntries);
                return entries.ToArray();
            }
        }

		public event EventHandler RequestedRefresh;

        /// <summary>
        /// After both lists are cleared, Entries returns an empty array.
        /// </summary>
        public void AboutToShutDown() {
			_betaEntries.Clear();
			_defaultEntries.Clear();
        }

        public bool IsActive(ToolboxView toolboxView) {
            var projectSchematicView = toolboxView.Workspace.GetView( "ProjectSchematic" ) as ProjectSchematicView;
            if ( projectSchematicView == null )
                return false;

            if ( !projectSchematicView.Control.Visible )
                return false;

            // Focus on the schematic itself or on one of the listed side views keeps the group
            // visible only while the workspace layout is "Schematic".
            if ( toolboxView.Workspace.ActiveView == projectSchematicView ||
                 ( toolboxView.Workspace.ActiveView != null &&
                 ( toolboxView.Workspace.ActiveView.Name == "Toolbox" ||
                 toolboxView.Workspace.ActiveView.Name == "AllToolboxFunctionality" ||
                 toolboxView.Workspace.ActiveView.Name == "Messages" ||
                 toolboxView.Workspace.ActiveView.Name == "Progress Monitors" ||
                 toolboxView.Workspace.ActiveView.Name == "Property" ||
                 toolboxView.Workspace.ActiveView.Name == "Files" ) ) ) {
                 return toolboxView.Workspace.Layout == "Schematic"; 
            }

            // With no view focused, or only a NullView, the group is shown.
            if ( toolboxView.Workspace.ActiveView == null || toolboxView.Workspace.ActiveView is NullView )
                return true;

			return false;
        }

        public void OnDragDrop(DragEventArgs args, ToolboxView toolboxView) { }

        public bool OnDragEnter(DragEventArgs args, ToolboxView toolboxView) {
            return false;
        }

        public void OnEntryDoubleClicked(IToolboxEntry entry, ToolboxView toolboxView) {
			UIManager.Instance.InvokeOperation(typeof(Gui.DefineNewWorkflowOperation));
        }
	}
}
