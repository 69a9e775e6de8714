/*
 * Adds a context menu entry on setup nodes that turns highlighting of linked nodes on or off. Both
 * methods use the same stored flag: the one on the first ParticipantConnectionsDataObject in the
 * container held by the workspace's tree model. GuiItemCallBack reads the flag under a read lock
 * to label the entry Stop or Start. Invoke inverts the flag under a write lock.
 */
namespace Melmedex.MultiphysicsCoupling.GUI.GUIOperations
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Locale;
    using Melmedex.MultiphysicsCoupling.Core;
    using Melmedex.MultiphysicsCoupling.Core.Commands;
    using Melmedex.MultiphysicsCoupling.Core.DataModel;
    using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
    using Melmedex.MultiphysicsCoupling.GUI.Models;
    using Melmedex.UI;
    using Melmedex.UI.Attributes;
    using Melmedex.UI.Interfaces;
    using Melmedex.UI.Toolkit;
    using Melmedex.UI.Views;
    using Melmedex.Utilities;

    [GuiOperation("Stop HighLight")]
    [Visibility(AttributeOptions.ProjectLoaded | AttributeOptions.WorkspaceLoaded | AttributeOptions.DesignPointSynchronized | AttributeOptions.DesignPointPartial)]
    [ContextMenuEntry(Priority = 32.5f)]
    public class SuppressLinkedNodesHighlight : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            // The container comes from the workspace's tree model, not from the selected node.
            var sceneGraphModel = SCTreeModel.GetSCTreeModel(context.Workspace);

            var dataContainerReference = sceneGraphModel.ContainerReference;
            using (context.CommandContext.ContainerWriteLock(dataContainerReference))
            {
                // The container object is fetched through the current query context with
                // SCConstants.MagicKey. Only the first connections object of that type is used.
                var dataObjectContainer = (DataObjectContainer)Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.GetContainerObject(dataContainerReference, SCConstants.MagicKey);
                var participantConnections = dataObjectContainer.GetDataObjectsByType<ParticipantConnectionsDataObject>().First();
                // The flag is flipped while a write lock is held on the container.
                participantConnections.HighlightLinkedNodes = !participantConnections.HighlightLinkedNodes;
            }
        }


        public void GuiItemCallBack(GuiInformationContext context)
        {

            context.Visible = context.Enabled = false;

            // Any view that is not a DataView hides the entry.
            var view = context.View as DataView;
            if (view == null)
            {
                return;
            }

            var dataItem = view.GetSingleUISelection<SCTagInfo>();
            // Only a single selected Setup node shows the entry.
            if ((dataItem != null) && (dataItem.NodeType == SCTreeNodeType.Setup))
            {
                context.Visible = context.Enabled = true;
            }

            if (!context.Visible)
            {
                return;
            }

            var sceneGraphModel = SCTreeModel.GetSCTreeModel(context.Workspace);

            // The same container and the same first connections object as in Invoke are read here,
            // so the label matches what a click will change.
            var dataContainerReference = sceneGraphModel.ContainerReference;
            bool hightLightLinkedNodes;
            using (context.QueryContext.ContainerReadLock(dataContainerReference))
            {

                DataObjectContainer dataObjectContainer = (DataObjectContainer)Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.GetContainerObject(dataContainerReference, SCConstants.MagicKey);
                var participantConnections = dataObjectContainer.GetDataObjectsByType<ParticipantConnectionsDataObject>().First();
                hightLightLinkedNodes = participantConnections.HighlightLinkedNodes;
            }
            // The label names the action a click would take: with highlighting on, it offers to
            // stop it; otherwise it offers to start it.
            if (hightLightLinkedNodes)
            {
                context.Image = "Suppress16x16";
                context.Text = Message.Format("Stop highlighting linked nodes");
            }
            else
            {
                context.Image = "unsuppress";
                context.Text = Message.Format("Start highlighting linked nodes");
            }
        }
    }
}
