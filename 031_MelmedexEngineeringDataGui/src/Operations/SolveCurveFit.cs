    using Melmedex.Core.DataModel;
    using Melmedex.EngineeringData.Commands;
    using Melmedex.EngineeringData.Commands.CurveFitting;
    using Melmedex.EngineeringData.Utilities.Locking;
    using Melmedex.UI;
    using Melmedex.UI.Attributes;
    using Melmedex.UI.Views;
    using System.Windows.Forms;

namespace Melmedex.EngineeringData.Gui.Operations
{
    /// <summary>
    /// Solve curve fit operation.
    /// </summary>
    [VisibilityAttribute(AttributeOptions.ConsiderSelectedView | AttributeOptions.VisibilityRefresh)]
    [GuiOperation("Solve Curve Fit")]
    [ContextMenuEntry(Priority = 12.2f)]
    [ApplicableView("Property")]
    public class SolveCurveFit : Melmedex.UI.Interfaces.IGuiOperation, Melmedex.UI.Interfaces.IGuiOperationContainer
    {
        /// <summary>
        /// Callback called when the user initiates this operation.
        /// </summary>
        /// <param name="context">The invocation context that provides information of the invocation.</param>
        public void Invoke(GuiOperationContext context)
        {
            // Each selected curve fit is solved in turn, blocking until each completes.
            foreach (SelectionTag selection in context.View.GetSelection<SelectionTag>())
            {
                DataReference selectedCurveFit = null;
                switch (selection.SelectionType)
                {
                    case SelectionTag.ESelectionType.DataCurveFit:
                        selectedCurveFit = selection.CurveFitRegistry.CurveFittedDataReference;
                        break;
                    // Any non-curve-fit selection stops the loop; fits already solved earlier stay
                    // solved.
                    default:
                        return;
                }

                if (selectedCurveFit != null)
                {
                    SolveCurveFitting.InvokeAndWait(context.CommandContext, selectedCurveFit);
                }
            }
        }

        /// <summary>
        /// Callback called before the context menu entries are shown, to be able to modify their visibility and state.
        /// </summary>
        /// <param name="context">The context that should be used to set properties on the context.</param>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Do not enable the context menu and return if the feature is not enabled
            if (!Addin.HasInitialized || !EditEngineeringData.IsEditingED(context.Workspace) ||
                (!Addin.OutlineViewHasFocus && !Addin.DetailViewHasFocus))
            {
                context.Visible = context.Enabled = false;
                return;
            }

            // Determine if the context menu check applies to this specific operation
            bool validItem = false;
            foreach (SelectionTag selection in context.View.GetSelection<SelectionTag>())
            {
                // A mixed selection hides the entry, matching the early stop in Invoke.
                if (selection.SelectionType != SelectionTag.ESelectionType.DataCurveFit)
                {
                    context.Visible = context.Enabled = false;
                    return;
                }

                // At least one curve fitting selection is valid to enable the Solve Curve Fit context menu.
                validItem = true;

                // Use the selected curve fit's engineering data container to check if the container is editable
                using (LockHelper.ContainerReadLock(context.QueryContext, selection.CurveFitRegistry.CurveFittedDataReference.Container))
                {
                    // Every selected fit must live in an editable container; one read-only
                    // container hides the entry.
                    if (!Util.IsEDContainerEditable(context.QueryContext, selection.CurveFitRegistry.CurveFittedDataReference.Container))
                    {
                        context.Visible = context.Enabled = false;
                        return;
                    }
                }
            }

            // At least one valid selection means that this menu item should be visible and enabled
            context.Enabled = context.Visible = validItem;          
        }
    }
}
