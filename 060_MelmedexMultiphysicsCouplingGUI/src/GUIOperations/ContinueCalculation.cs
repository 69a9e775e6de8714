/*
 * Offers a Continue Calculation command in three places: the project schematic context menu, the
 * data tree context menu and the setup tab toolbar. It resumes a suspended update of a solution
 * container. Each subclass decides in GuiItemCallBack whether the item shows and whether it is
 * enabled, and it enables the item only when the container's component display state is Suspended.
 * Invoke is shared by all three. It gets the solution container through the overridable
 * GetSolutionDataContainerReference, looks up that container's components, and starts an
 * asynchronous update of the first one.
 */
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.MultiphysicsCoupling.Core.DataModel;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using System;
using System.Collections.ObjectModel;
using Addin = Melmedex.MultiphysicsCoupling.GUI.Addin;

namespace Melmedex.MultiphysicsCoupling.GUI.GUIOperations
{
    /// <summary>
    /// Continue calculation to progress with yet to transfer datatransfer
    /// </summary>
    public abstract class ContinueCalculationBase : IGuiOperation, IGuiOperationContainer
    {
        #region Public Methods
        /// <summary>
        /// Each subclass sets Visible and Enabled on the context by its own rules.
        /// </summary>
        public abstract void GuiItemCallBack(GuiInformationContext context);

        public void Invoke(GuiOperationContext context)
        {
            // A subclass override decides where the container comes from. A null result means
            // nothing suitable is selected, so the command returns without doing anything.
            DataContainerReference containerReference = GetSolutionDataContainerReference(context);
            if (containerReference == null)
            {
                return;
            }

            ReadOnlyCollection<DataReference> componentDataReferences = GetComponentsForContainerQuery.InvokeAndWait(context.CommandContext, containerReference);
            // A container with no components cannot be resumed, so this throws rather than
            // indexing into an empty collection below.
            if (componentDataReferences.Count == 0)
            {
                throw new InvalidOperationException("Cannot find component for container.");
            }

            // The monitor lets the user abort or interrupt the resumed run.
            var progressMonitor = new UI.ProgressMonitor
            {
                CanAbort = true,
                CanInterrupt = true
            };

            // Only the first component of the container is updated. The two boolean arguments are
            // passed as false then true, the reverse of the Update command's call.
            var resultAsync = UpdateComponentCommand.InvokeAsync(context.CommandContext, progressMonitor,
                                                                    componentDataReferences[0], false, true);
            // Invoke returns as soon as the update suspends or completes. It does not wait through
            // any later suspension.
            resultAsync.WaitForSuspendOrComplete(new ResumeWithinGuiOperation());
        }
        #endregion

        #region Methods
        /// <summary>
        /// To check whether the context menu can be triggered or not.
        /// </summary>
        /// <param name="dataContainerReference"></param>
        /// <returns>If the container has suspended update command we can enable the context menu</returns>
        protected static bool CanEnableContinueCalculation(DataContainerReference dataContainerReference)
        {
            // Enabling depends only on the component display state: Suspended enables the item,
            // and any other state disables it.
            State state = Core.Addin.GetComponentDisplayState(dataContainerReference);
            return (state == State.Suspended);
        }

        /// <summary>
        /// The default lookup takes the selected container in the view whose entity type is the
        /// solution type. The data tree and toolbar variants override it with the shared utility
        /// lookup.
        /// </summary>
        protected virtual DataContainerReference GetSolutionDataContainerReference(GuiOperationContext context)
        {
            return UIHelpers.GetSelectedContainerByEntityType(context.View, context.Project, "Melmedex.MultiphysicsCoupling.Core.Addin:Solution");
        }
        #endregion
    }

    /// <summary>
    /// Context menu for Project Schematic
    /// </summary>
    [GuiOperation("Continue Calculation", ImageName = "lightningYellow", AllowNestedOperations = true,
                    IsNestableOperation = false)]
    [ContextMenuEntry(Priority = 53.01f)]
    [Visibility(AttributeOptions.ProjectLoaded | AttributeOptions.WorkspaceLoaded)]
    public class ContinueCalculationPSContextMenu : ContinueCalculationBase
    {
        /// <summary>
        /// The item shows only in the ProjectSchematic view, and only when a single solution
        /// container and a component are both selected.
        /// </summary>
        public override void GuiItemCallBack(GuiInformationContext context)
        {
            // The item starts hidden and disabled, so every early return leaves it off.
            context.Visible = context.Enabled = false;
            if (context.View.Name != "ProjectSchematic")
            {
                return;
            }

            DataContainerReference dataContainerReference = context.View.GetSingleUISelection<DataContainerReference>();
            if (dataContainerReference != null && dataContainerReference.Type == "Melmedex.MultiphysicsCoupling.Core.Addin:Solution")
            {
                // check that a component is selected.
                IComponentSelection componentSelection = context.View.GetSingleUISelection<IComponentSelection>();
                if (componentSelection == null)
                {
                    return;
                }

                context.Visible = true;
                // The item stays visible but greyed out when the solution is not suspended.
                context.Enabled = CanEnableContinueCalculation(dataContainerReference);
            }
        }
    }

    /// <summary>
    /// Context menu for Project Outline
    /// </summary>
    [GuiOperation("Continue Calculation", ImageName = "lightningYellow", AllowNestedOperations = true, IsNestableOperation = false)]
    [Visibility(AttributeOptions.ProjectLoaded | AttributeOptions.WorkspaceLoaded)]
    [ContextMenuEntry(Priority = 30.41f)]
    public class ContinueCalculationSCContextMenu : ContinueCalculationBase
    {
        /// <summary>
        /// The item shows only in the Data view, when the selected node is a solution node and the
        /// utility can resolve its container.
        /// </summary>
        public override void GuiItemCallBack(GuiInformationContext context)
        {
            context.Visible = context.Enabled = false;
            if (context.View != null && context.View.Name == "Data")
            {
                SCTagInfo dataItem = context.View.GetSingleUISelection<SCTagInfo>();
                if (dataItem != null && dataItem.NodeType == Models.SCTreeNodeType.Solution)
                {
                    // The container comes from the utility lookup rather than from the selection.
                    // This matches the override that Invoke uses.
                    DataContainerReference dataContainerReference = MultiphysicsCoupling.GUI.Utils.GetSolutionContainerReference(context);
                    if (dataContainerReference == null)
                    {
                        return;
                    }
                    context.Visible = true;
                    context.Enabled = CanEnableContinueCalculation(dataContainerReference);
                }
            }
        }

        /// <summary>
        /// This uses the same lookup as GuiItemCallBack, so Invoke acts on the container the menu
        /// item was enabled for.
        /// </summary>
        protected override DataContainerReference GetSolutionDataContainerReference(GuiOperationContext context)
        {
            return MultiphysicsCoupling.GUI.Utils.GetSolutionContainerReference(context);
        }
    }

    /// <summary>
    /// Setup tab's tool bar button
    /// </summary>
    [GuiOperation("Continue Calculation", ImageName = "lightningYellow", AllowNestedOperations = true, IsNestableOperation = false)]
    [Visibility(AttributeOptions.ProjectLoaded | AttributeOptions.WorkspaceLoaded | AttributeOptions.DesignPointSynchronized | AttributeOptions.DesignPointPartial)]
    [ToolbarButton(Priority = 5.3f)]
    [ApplicableView(TabSourceType = "Melmedex.MultiphysicsCoupling.Core.Addin:Setup")]
    public class ContinueCalculationSCToolBarButton : ContinueCalculationBase
    {
        /// <summary>
        /// There is no view or selection test here; the ApplicableView attribute limits the button
        /// to the setup tab. The button shows whenever the solution container resolves.
        /// </summary>
        public override void GuiItemCallBack(GuiInformationContext context)
        {
            context.Visible = context.Enabled = false;

            DataContainerReference dataContainerReference = MultiphysicsCoupling.GUI.Utils.GetSolutionContainerReference(context);
            if (dataContainerReference != null)
            {
                context.Visible = true;
                context.Enabled = CanEnableContinueCalculation(dataContainerReference);
            }
        }

        protected override DataContainerReference GetSolutionDataContainerReference(GuiOperationContext context)
        {
            return MultiphysicsCoupling.GUI.Utils.GetSolutionContainerReference(context);
        }
    }
}
