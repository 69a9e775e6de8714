namespace Melmedex.EngineeringData.Gui.Operations
{
    using Melmedex.Core.DataModel;
    using Melmedex.EngineeringData.Commands;
    using Melmedex.EngineeringData.Material;
    using Melmedex.EngineeringData.Utilities;
    using Melmedex.UI;
    using Melmedex.UI.Attributes;
    using Melmedex.UI.Views;
    using System.Windows.Forms;

    /// <summary>
    /// This Gui operation corresponds to the SetAsDefaultFluidMaterial command.  It is to set the selected material as the default fluid material for favorites.
    /// </summary>
    [ContextMenuEntry(Priority = 21.04f)]
    [VisibilityAttribute(AttributeOptions.ConsiderSelectedView | AttributeOptions.VisibilityRefresh)]
    [ApplicableView("Data")]
    [GuiOperation("Default Fluid/Field Material")]
    [Preferences("SetDefaultFluidMaterial")]
    public class SetDefaultFluidMaterial : GuiOperation
    {
        /// <summary>
        /// Method called when the operation is invoked so it can perform the necesary operation based on the state from the argument.
        /// </summary>
        /// <param name="context">The invocation context that provides information of the invocation.</param>
        public override void Invoke(GuiOperationContext context)
        {
            // Validate the view model
            if (!(context.View is DataView))
            {
                return;
            }

            // Get the single selection in the view
            DataReference selection = context.View.GetSingleUISelection<DataReference>();
            if (selection != null && selection.Type == "Material")
            {
                // Assign the command parameters
                var material = context.Project.Bind<IMaterial>(selection);

                // Default membership is decided by display name, so a different material with the
                // same name counts as the current default.
                var defaultMaterial = Addin.Favorite.GetDefaultFluidItem(EngineeringDataType.Material);

                // Passing false clears the default when the selection already is the default,
                // making the entry a toggle.
                if (defaultMaterial != null && defaultMaterial.DisplayName == material.DisplayName)
                {
                    SetAsDefaultFluidForModel.InvokeAndWait(context.CommandContext, selection, false);
                }
                else
                {
                    SetAsDefaultFluidForModel.InvokeAndWait(context.CommandContext, selection, true);
                }
            }
        }

        /// <summary>
        /// Callback called before the context menu entries are shown to be able to modify their visibility and state.
        /// </summary>
        /// <param name="context">The context that should be used to set properties on the context.</param>
        public override void GuiItemCallBack(GuiInformationContext context)
        {
            // Do not enable the context menu and return if the feature is not enabled
            if (!Addin.HasInitialized || !EditEngineeringData.IsEditingED(context.Workspace))
            {
                context.Visible = context.Enabled = false;
                return;
            }

            // Get the single selection in the view
            DataReference selection = context.View.GetSingleUISelection<DataReference>();
            // Only shown for materials in the favourite items container; other containers use the
            // per-model operation.
            if (selection != null && selection.Type == "Material" && context.View.Project.GetContainerType(selection.Container) == "ignore:Engineering Data Favorite Items Container")
            {
                var material = context.QueryContext.Project.Bind<IMaterial>(selection);
                var defaultMaterial = Addin.Favorite.GetDefaultFluidItem(EngineeringDataType.Material);

                // The check mark uses the same display-name comparison as Invoke, so both stay in
                // agreement.
                if (defaultMaterial != null && defaultMaterial.DisplayName == material.DisplayName)
                {
                    context.Checked = true;
                }
                else
                {
                    context.Checked = false;
                }

                context.Visible = context.Enabled = true;
            }
            else
            {
                context.Visible = context.Enabled = false;
            }
        }
    }
}
