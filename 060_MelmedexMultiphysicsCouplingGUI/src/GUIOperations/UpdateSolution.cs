/*
 * Provides the Update command for the setup tab toolbar and, through a subclass, for the data tree
 * context menu. Both versions resolve a setup container, find the system of its first component,
 * look up that system's Solution component and update it asynchronously. The item shows whenever a
 * setup container resolves. It is enabled only when CanEnable reports that the Solution component
 * can update and the system is not in use, and no design point update is running. The subclass
 * only narrows the container lookup to a selected solution node in the Data view, then defers to
 * the tab-based lookup.
 */
namespace Melmedex.MultiphysicsCoupling.GUI.GUIOperations
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Locale;
    using Melmedex.Core.ProgressMonitoring;
    using Melmedex.MultiphysicsCoupling.Core.DataModel;
    using Melmedex.MultiphysicsCoupling.GUI.Models;
    using Melmedex.ProjectSchematic.Commands;
    using Melmedex.ProjectSchematic.Queries;
    using Melmedex.UI;
    using Melmedex.UI.Attributes;
    using Melmedex.UI.Interfaces;
    using Melmedex.UI.Toolkit;
    using System;

    [GuiOperation("Update", ImageName = "lightningYellow", AllowNestedOperations = true, IsNestableOperation = true)]
    [ApplicableView(TabSourceType = "Melmedex.MultiphysicsCoupling.Core.Addin:Setup")]
    [Visibility(AttributeOptions.ProjectLoaded | AttributeOptions.WorkspaceLoaded | AttributeOptions.DesignPointSynchronized | AttributeOptions.DesignPointPartial)]
    [ToolbarButton(ToolTipText = "Read modified inputs and generate outputs", Priority = 5.2f)]
    public class UpdateSolution : GuiOperation
    {
        public override void Invoke(GuiOperationContext context)
        {
            // The setup container is resolved from the current tab. Null means the tab is not a
            // setup, so nothing runs.
            DataContainerReference containerReference = GetContainerReference(context);
            if (containerReference == null)
            {
                return;
            }

            IProgressMonitor progressMonitor = new UI.ProgressMonitor(true);
            // The lookup walks from the container to its first component, then to that component's
            // system, then to the system's component named Solution. The Solution component is the
            // one updated.
            var componentDataReferences = GetComponentsForContainerQuery.InvokeAndWait(context.CommandContext, containerReference);
            var system = GetSystemForComponentQuery.InvokeAndWait(context.CommandContext, componentDataReferences[0]);
            var componentReference = GetComponentQuery.InvokeAndWait(context.CommandContext, system,
                                                                 "Solution");

            // The boolean arguments are true then false. Invoke returns once the update suspends
            // or completes.
            var result = UpdateComponentCommand.InvokeAsync(context.CommandContext, progressMonitor, componentReference, true, false);
            result.WaitForSuspendOrComplete();
        }

        public override void GuiItemCallBack(GuiInformationContext context)
        {
            // validity check
            context.Visible = context.Enabled = false;

            DataContainerReference containerReference = GetContainerReference(context);
            if (containerReference != null)
            {
                context.Visible = true;
                // The item stays visible but disabled while a design point update runs or when
                // CanEnable refuses.
                if (CanEnable(context) && !Addin.IsDesignPointUpdating)
                {
                    context.Enabled = true;
                }
            }
        }

        #region Methods

        /// <summary>
        /// Components are looked up for the tree model's container. containerReference serves only
        /// as the null check.
        /// </summary>
        internal virtual bool CanEnable(GuiInformationContext context)
        {
            DataContainerReference containerReference = GetContainerReference(context);
            if (containerReference == null)
            {
                return false;
            }

            var sceneGraphModel = SCTreeModel.GetSCTreeModel(context.Workspace);

            var componentDataReferences = GetComponentsForContainerQuery.InvokeAndWait(context.QueryContext, sceneGraphModel.ContainerReference, false);
            var system = GetSystemForComponentQuery.InvokeAndWait(context.QueryContext, componentDataReferences[0]);
            var componentReference = GetComponentQuery.InvokeAndWait(context.QueryContext, system,
                                                                     "Solution");
            // The item is refused when the Solution component cannot be updated or when the system
            // is in use.
            if (!CanUpdateComponentQuery.InvokeAndWait(context.QueryContext, componentReference, false)
                || IsSystemInUseQuery.InvokeAndWait(context.QueryContext, system))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// This overload and the GuiOperationContext one share the static setup-type check below.
        /// They differ only in context type, so a subclass can override each separately.
        /// </summary>
        internal virtual DataContainerReference GetContainerReference(GuiInformationContext context)
        {

            if (context == null || context.Workspace == null || context.Workspace.CurrentTab == null
                || context.Workspace.CurrentTab.Source == null)
            {
                return null;
            }

            return GetContainerReference(context.Workspace.CurrentTab.Source);
        }

        /// <summary>
        /// Only a DataContainerReference of the setup type passes. Any other tab source, including
        /// other container types, gives null.
        /// </summary>
        private static DataContainerReference GetContainerReference(object source)
        {
            var containerReference = source as DataContainerReference;
            if (containerReference != null && containerReference.Type == "Melmedex.MultiphysicsCoupling.Core.Addin:Setup")
            {
                return containerReference;
            }

            return null;
        }

        internal virtual DataContainerReference GetContainerReference(GuiOperationContext context)
        {
            if (context == null || context.Workspace == null || context.Workspace.CurrentTab == null
                || context.Workspace.CurrentTab.Source == null)
            {
                return null;
            }

            return GetContainerReference(context.Workspace.CurrentTab.Source);
        }
        #endregion
    }

    /// <summary>
    /// UpdateContextMenu enables updating the solution from the data tree using the context menu.
    /// </summary>
    [GuiOperation("Update", ImageName = "lightningYellow", AllowNestedOperations = true, IsNestableOperation = true)]
    [Visibility(AttributeOptions.ProjectLoaded | AttributeOptions.WorkspaceLoaded | AttributeOptions.DesignPointSynchronized | AttributeOptions.DesignPointPartial)]
    [ContextMenuEntry(Priority = 30.4f)]
    public class UpdateContextMenu : UpdateSolution
    {
        #region Methods
        /// <summary>
        /// The item becomes visible as soon as a solution node is selected. It is enabled only when
        /// the tab also resolves a setup container and CanEnable agrees.
        /// </summary>
        public override void GuiItemCallBack(GuiInformationContext context)
        {
            context.Visible = context.Enabled = false;
            if (context.View != null && context.View.Name == "Data")
            {
                SCTagInfo dataItem = context.View.GetSingleUISelection<SCTagInfo>();
                if (dataItem != null && dataItem.NodeType == SCTreeNodeType.Solution)
                {
                    context.Visible = true;
                    var containerReference = GetContainerReference(context);
                    if (containerReference == null)
                    {
                        return;
                    }
                    if (CanEnable(context) && !Addin.IsDesignPointUpdating)
                    {
                        context.Enabled = true;
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// This returns the tab's setup container only when a solution node is selected in the Data
        /// view. The inherited CanEnable therefore acts only on that selection.
        /// </summary>
        internal override DataContainerReference GetContainerReference(GuiInformationContext context)
        {
            if (context.View != null && context.View.Name == "Data")
            {
                SCTagInfo dataItem = context.View.GetSingleUISelection<SCTagInfo>();
                if (dataItem != null && dataItem.NodeType == SCTreeNodeType.Solution)
                {
                    return base.GetContainerReference(context);
                }
            }
            return null;
        }

        /// <summary>
        /// Invoke uses the same selection test, so a click without a selected solution node does
        /// nothing.
        /// </summary>
        internal override DataContainerReference GetContainerReference(GuiOperationContext context)
        {
            if (context.View != null && context.View.Name == "Data")
            {
                SCTagInfo dataItem = context.View.GetSingleUISelection<SCTagInfo>();
                if (dataItem != null && dataItem.NodeType == SCTreeNodeType.Solution)
                {
                    return base.GetContainerReference(context);
                }
            }
            return null;
        }
    }
}
