/*
 * Provides the tree-table behaviour for the coupling system tree: renaming four node kinds,
 * deleting by keyboard, and keeping the focused cell across view switches. A rename binds the
 * node's data reference to its entity under a container read lock, validates the new name through
 * the entity's ValidateDisplayName method, then sets DisplayText through a command. OnDeactivated
 * records the selected cell per container reference, and AdjustSavedUIState later restores it once
 * as the focused cell and discards it. The static helpers store, fetch and remove the adapter as
 * workspace custom data, using the current workspace when none is given.
 */
namespace Melmedex.MultiphysicsCoupling.GUI.Models
{
using System.Collections.Generic;
using System.Reflection;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.UI.Views;
using Melmedex.UI.Workspaces;
using Melmedex.UI.Toolkit;
using Commands = Melmedex.Core.Commands;
using Controls = Melmedex.UI.Toolkit;

    /// <summary>
    /// Table adapter for the coupling system tree.
    /// </summary>
    public class SCTreeTableAdapter : TreeTableAdapter
    {
        /// <summary>
        /// The selected cells.
        /// </summary>
        private Dictionary<DataContainerReference, Melmedex.UI.Toolkit.Drawing.Point> selectedCell;

        /// <summary>
        /// The view.
        /// </summary>
        private TableView view;

        /// <summary>
        /// Initializes a new instance of the <see cref="SCTreeTableAdapter"/> class.
        /// </summary>
        public SCTreeTableAdapter()
        {
            // Holds one saved cell per container reference; an entry lives only from a
            // deactivation until the next AdjustSavedUIState for that container.
            selectedCell = new Dictionary<DataContainerReference, Melmedex.UI.Toolkit.Drawing.Point>();
        }

        /// <summary>
        /// Gets and sets the view.
        /// </summary>
        internal TableView View
        {
            get
            {
                return view;
            }

            set
            {
                view = value;
            }
        }

        /// <summary>
        /// Validates and applies a new display name for renamable tree nodes.
        /// </summary>
        /// <param name="node">Node info.</param>
        /// <param name="index">Index of the node.</param>
        /// <param name="value">Cell data.</param>
        /// <returns>True if cell data is updated.</returns>
        public override bool SetCellData(TreeNodeInfo node, int index, string value)
        {
            // Tags that are not SCTagInfo, or other node types, fall through to the base
            // implementation at the end.
            var tag = node.Tag as SCTagInfo;
            if (tag != null &&
                (tag.NodeType == SCTreeNodeType.DataTransfer
                || tag.NodeType == SCTreeNodeType.ChartMonitor
                || tag.NodeType == SCTreeNodeType.ChartVariable
                || tag.NodeType == SCTreeNodeType.SolutionInformation))
            {
                // The entity stays null if the reference is missing, no longer alive, or the bind
                // finds nothing; the method then still returns true, so the base handler is
                // skipped and nothing is renamed.
                object entity = null;
                if (tag.DataReference != null && tag.DataReference.IsAlive)
                {
                    switch (tag.NodeType)
                    {
                        case SCTreeNodeType.DataTransfer:
                            // The read lock covers only the bind; it is released before validation
                            // and the property command run.
                            using (Commands.CurrentContext.AsQueryContext.ContainerReadLock(tag.DataReference.Container))
                            {
                                entity = Commands.CurrentContext.AsQueryContext.Project.TryBind<Core.DataModel.DataObjects.DataTransferEntity>(tag.DataReference);
                            }

                            break;
                        case SCTreeNodeType.ChartMonitor:
                            using (Commands.CurrentContext.AsQueryContext.ContainerReadLock(tag.DataReference.Container))
                            {
                                entity = Commands.CurrentContext.AsQueryContext.Project.TryBind<Core.DataModel.DataObjects.ConvergenceChartEntity>(tag.DataReference);
                            }

                            break;
                        case SCTreeNodeType.ChartVariable:
                            using (Commands.CurrentContext.AsQueryContext.ContainerReadLock(tag.DataReference.Container))
                            {
                                entity = Commands.CurrentContext.AsQueryContext.Project.TryBind<Core.DataModel.DataObjects.ChartVariableEntity>(tag.DataReference);
                            }

                            break;
                        case SCTreeNodeType.SolutionInformation:
                            using (Commands.CurrentContext.AsQueryContext.ContainerReadLock(tag.DataReference.Container))
                            {
                                entity = Commands.CurrentContext.AsQueryContext.Project.TryBind<Core.DataModel.DataObjects.SolutionInformationEntity>(tag.DataReference);
                            }

                            break;
                        default:
                            break;
                    }
                }

                if (entity != null)
                {
                    try
                    {
                        var entityTypeInfo = entity.GetType();
                        // The validator is found by name on the runtime type and called with the
                        // new value and false, so each entity type supplies its own rule without a
                        // shared interface here.
                        var validateMethod = entityTypeInfo.GetMethod("ValidateDisplayName");
                        validateMethod.Invoke(entity, new object[] { value, false });
                    }
                    catch (System.Reflection.TargetInvocationException ex)
                    {
                        // Reflection wraps whatever the validator throws; an
                        // InvalidOperationException becomes a user-readable error shown without a
                        // call stack, and any other exception is rethrown unchanged.
                        if (ex.InnerException is System.InvalidOperationException)
                        {
                            var thrownError = new Commands.UserReadableFailureException(ex.InnerException.Message, ex.InnerException);
                            thrownError.SetMessageType(Melmedex.Core.Messaging.MessageType.Error);
                            thrownError.SetIncludeCallStack(false);
                            throw thrownError;
                        }

                        throw;
                    }

                    // Reached only when validation did not throw; the command runs and waits, so
                    // DisplayText is updated before true is returned.
                    Commands.Standard.SetEntityPropertyCommand.InvokeAndWait(Commands.CurrentContext.AsCommandContext, tag.DataReference, "DisplayText", value);
                }

                return true;
            }

            return base.SetCellData(node, index, value);
        }

       /// <summary>
       /// Handles deletion events for the keyboard.
       /// </summary>
       /// <param name="view">The view.</param>
       /// <param name="args">Event Arguments.</param>
       /// <returns>True on success.</returns>
       public override bool OnCellDeleted(TableView view, TableCellsKeyEventArgs args)
       {
           // The key arguments are not used; whatever is selected in the view is deleted, and true
           // is returned regardless of the outcome.
           var selection = view.GetSelection<SCTagInfo>();
           MultiphysicsCoupling.GUI.Utils.PerformDeleteSelectionsOperation(selection);
           return true;
       }

        /// <summary>
        /// Called when the view is deactivated.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="explicitelyDeactivated">True if deactivation is explicit.</param>
        public override void OnDeactivated(View view, bool explicitelyDeactivated)
        {
            var model = SCTreeModel.GetSCTreeModel(view.Workspace);

            // The cell is recorded only when the workspace's tree model has a container and a
            // saved table state exists; otherwise nothing is remembered.
            if (model.ContainerReference != null && this.UIState != null)
            {
                var savedState = this.UIState as TableViewUIState;
                if (savedState != null)
                {
                    // A later deactivation for the same container overwrites the earlier cell, so
                    // at most one cell is kept per container.
                    if (selectedCell.ContainsKey(model.ContainerReference))
                    {
                        selectedCell[model.ContainerReference] = savedState.SelectedCell;
                    }
                    else
                    {
                        selectedCell.Add(model.ContainerReference, savedState.SelectedCell);
                    }
                }
            }

            base.OnDeactivated(view, explicitelyDeactivated);
        }

        /// <summary>
        /// Sets the SCTreeTableAdapter.
        /// </summary>
        /// <param name="workspace">The workspace.</param>
        /// <param name="value">The value to set.</param>
        internal static void SetSCTreeTableAdapter(Workspace workspace, SCTreeTableAdapter value)
        {
            // A null workspace means the current workspace; the getter and remover apply the same
            // rule so all three calls reach the same store.
            if (workspace == null)
            {
                Workspace.AttachCustomDataToCurrentWorkspace(value);
            }
            else
            {
                workspace.AttachCustomData(value);
            }
        }

        /// <summary>
        /// Gets the SCTreeTableAdapter.
        /// </summary>
        /// <param name="workspace">The workspace.</param>
        /// <returns>the SCTreeTableAdapter.</returns>
        internal static SCTreeTableAdapter GetSCTreeTableAdapter(Workspace workspace)
        {
            if (workspace == null)
            {
                return Workspace.GetCurrentCustomData<SCTreeTableAdapter>(string.Empty);
            }
            else
            {
                return workspace.GetCustomData<SCTreeTableAdapter>(string.Empty);
            }
        }

        /// <summary>
        /// Removes the SCTreeTableAdapter.
        /// </summary>
        /// <param name="workspace">The workspace.</param>
        internal static void RemoveSCTreeTableAdapter(Workspace workspace)
        {
            // Looking the adapter up first makes removal a no-op when none is attached.
            var obj = GetSCTreeTableAdapter(workspace);

            if (obj == null)
            {
                return;
            }

            if (workspace == null)
            {
                Workspace.RemoveCustomDataFromCurrentWorkspace<SCTreeTableAdapter>();
            }
            else
            {
                workspace.RemoveCustomData<SCTreeTableAdapter>();
            }
        }

        /// <summary>
        /// Adjust the saved UI state to configure the widths of some of the columns.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="forModelHook">True if for model hook.</param>
        protected override void AdjustSavedUIState(Melmedex.UI.Views.View view, bool forModelHook)
        {
            // The base adjustment runs first; its column auto-size list is then replaced with a
            // single Fill entry.
            base.AdjustSavedUIState(view, forModelHook);

            var savedState = this.UIState as TableViewUIState;
            var sizeInfo = savedState.ColumnAutoSizeMode;
            sizeInfo.Clear();
            sizeInfo.Add(GridViewAutoSizeMode.Fill);

            var model = SCTreeModel.GetSCTreeModel(view.Workspace);

            // The saved cell is applied once and then dropped; for example, a cell saved as X 2, Y
            // 5 when leaving container A becomes the focused cell at the next adjustment for A,
            // after which A has no entry until it is deactivated again.
            if (model.ContainerReference != null && this.selectedCell.ContainsKey(model.ContainerReference))
            {
                savedState.SetFocusedCell(selectedCell[model.ContainerReference].X, selectedCell[model.ContainerReference].Y, null, string.Empty);
                selectedCell.Remove(model.ContainerReference);
            }
        }
    }
}
