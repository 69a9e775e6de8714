using Melmedex.EngineeringData.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Gui.Models;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Coordinate = Melmedex.UI.Views.TableModel.Coordinate;

namespace Melmedex.EngineeringData.Gui.Operations
{
    /// <summary>
    /// Handles user operation to duplicate a material.
    /// </summary>
    [GuiOperation("Duplicate Material", ImageName = "Duplicate")]
    [ContextMenuEntry(Priority = 10.5)]
    [Visibility(AttributeOptions.All & ~(AttributeOptions.Static | AttributeOptions.EducationMode))]
    [ApplicableView(MaterialBrowserTag.View.DataView)]
    public class DuplicateMaterial : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Called when the duplicate material is invoked.
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
            // Each selected material is duplicated into its own container; non-editable ones are
            // skipped silently.
            foreach (var dr in Util.GetSelectedEntityInOutline(context.View, "Material", false, true))
            {
                if (Util.IsEntityEditable(context.CommandContext, dr, "Material"))
                {
                    Melmedex.EngineeringData.Commands.DuplicateMaterial.InvokeAndWait(context.CommandContext, dr, dr.Container);
                }
            }
            // Tell the model a new material has been created
            OutlineModel.Instance(context.Workspace).NewMaterialCreated = true;
        }

        /// <summary>
        /// Called when the duplicate material GUI is refreshed
        /// </summary>
        public virtual void GuiItemCallBack(GuiInformationContext context)
        {
            // Hidden when invoked from the table's header row or above (view row index 0 or less).
            if (context.Source != null && context.Source is Coordinate && (context.Source as Coordinate).ViewRowIndex <= 0)
            {
                context.Visible = context.Enabled = false;
                return;
            }
            Util.BaseGUIItemContextCheckForMaterials(context, false);
            context.Text = Locale.DuplicateItem;
        }
    }
}
