namespace Melmedex.EngineeringData.Gui.Operations
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.EngineeringData.Commands;
    using Melmedex.EngineeringData.Material;
    using Melmedex.EngineeringData.Utilities.Locking;
    using Melmedex.UI;
    using Melmedex.UI.Attributes;
    using Melmedex.UI.Views;
    using Coordinate = Melmedex.UI.Views.TableModel.Coordinate;
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// This Gui operation corresponds to the SetAsDefaultFluidMaterialForModel command.  It is to set the selected material as the default fluid material for the model.
    /// </summary>
    [ContextMenuEntry(Priority = 21.02f)]
    [VisibilityAttribute(AttributeOptions.ConsiderSelectedView | AttributeOptions.VisibilityRefresh)]
    [ApplicableView("Data")]
    [GuiOperation("Default Fluid/Field Material For Model")]
    [Preferences("SetDefaultFluidMaterialForModel")]
    public class SetDefaultFluidMaterialForModel : GuiOperation
    {
        /// <summary>
        /// Method called when the operation is invoked so it can perform the necesary operation based on the state from the argument.
        /// </summary>
        /// <param name="context">The invocation context that provides information of the invocation.</param>
        public override void Invoke(GuiOperationContext context)
        {
            if (!(context.View is DataView))
            {
                return;
            }

            DataReference selection = context.View.GetSingleUISelection<DataReference>();

            // Only materials in a project engineering data container have a per-model default;
            // other selections do nothing.
            if (selection != null && selection.Type == "Material" && Util.IsProjectEDContainer(context.CommandContext, selection.Container))
            {
                var edContainer = Util.GetEDContainer(context.CommandContext, selection.Container);
                var material = context.Project.Bind<IMaterial>(selection);
                // Identity here is the data transfer ID, not the display name as in the favourites
                // variant; equal IDs clear the default (toggle).
                if (material.DataTransferID != edContainer.DefaultFluidMaterial)
                {
                    SetAsDefaultFluidForModel.InvokeAndWait(context.CommandContext, selection, true);
                }
                else
                {
                    SetAsDefaultFluidForModel.InvokeAndWait(context.CommandContext, selection, false);
                }
            }
        }

        /// <summary>
        /// Callback called before the context menu entries are shown to be able to modify their visibility and state.
        /// </summary>
        /// <param name="context">The context that should be used to set properties on the context.</param>
        public override void GuiItemCallBack(GuiInformationContext context)
        {
            // First column in ED items and FLD BCs has no data.
            if (context.Source != null && context.Source is Coordinate && (context.Source as Coordinate).ViewRowIndex <= 0)
            {
                context.Visible = false;
                return;
            }

            IEnumerable<DataReference> selections = Gui.Util.BaseGUIItemContextCheckForMaterials(context, false);

            DataReference containerElement = null;
            foreach (var selection in selections)
            {
                // A second selection hides the entry, so it only applies to exactly one material.
                if (containerElement != null)
                {
                    // Use the operation on one and only one material too keep things simple.
                    context.Visible = context.Enabled = false;
                    return;
                }
                else
                {
                    containerElement = selection;
                }

                // We ensure that the selection is both an alive ED Container and that the selection is not a read only cell.
                if ((containerElement == null) || (Util.IsProjectEDContainer(context.QueryContext, containerElement.Container) == false) || EditEngineeringData.IsViewingSlaveEDCell)
                {
                    context.Visible = context.Enabled = false;
                    return;
                }

                // We can do the operation because all the selections are material containers
                context.Visible = context.Enabled = true;

                // Determine if the context menu check applies to this specific operation
                var edContainer = Util.GetEDContainer(context.QueryContext, containerElement.Container);
                // The read lock keeps the container stable while the material and its default are
                // compared for the check mark.
                using (LockHelper.ContainerReadLock(context.QueryContext, edContainer.ContainerReference))
                {
                    var material = context.QueryContext.Project.Bind<IMaterial>(containerElement);
                    context.Checked = material.DataTransferID == edContainer.DefaultFluidMaterial;
                }
            }
        }
    }
}
