/*
 * Lets the user edit a custom model picked in the library toolbox through a dialog, and decides
 * when that menu entry is shown and enabled. Invoke opens a CustomModelDialog for a selected entry
 * tagged with a CustomModelTag; when the user presses OK, it swaps the old model for the edited
 * one in the CustomModelRegistry and fully refreshes the toolbox. GuiItemCallBack needs a single
 * material selected in the data view whose engineering data container can be edited. It shows the
 * entry only for a selected toolbox entry that carries a custom model.
 */
using System;
using Melmedex.EngineeringData.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.GUI.DialogBoxes;
using Melmedex.EngineeringData.Gui.Models;
using Melmedex.EngineeringData.Gui.Operations;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Views;
using Melmedex.UI.Attributes;
using Melmedex.UI.Toolkit;

namespace Melmedex.EngineeringData.GUI.Operations
{
    [GuiOperation("Edit ...", ImageName = "Edit16x16")]
    [ContextMenuEntry(Priority = 10.1)]
    [Visibility(AttributeOptions.All & ~(AttributeOptions.Static | AttributeOptions.EducationMode))]
    public class EdicCustomModel : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Invokes the model
        /// </summary>
        /// <param name="context">The GuiOperationContext</param>
        public void Invoke(GuiOperationContext context)
        {
            // This is the same guard GuiItemCallBack uses, so invoking the entry outside the
            // toolbox, or while engineering data is not being edited, does nothing.
            if (!Gui.Addin.HasInitialized || !EditEngineeringData.IsEditingED(context.Workspace) || context.View.Name != LibraryToolboxModel.Toolbox)
                return;
            foreach (var toolboxEntry in context.View.GetSelection<IToolboxEntry>())
            {
                var tag = toolboxEntry.Tag as CustomModelTag;
                // An entry without a CustomModelTag ends the whole call, not only this iteration
                // of the loop.
                if (tag == null)
                    return;
                var model = tag.Model;
                if (model == null)
                    return;
                using (var form = new CustomModelDialog(model))
                {
                    form.StartLocation = Dialog.DialogStartLocation.Right;
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        var cm = form.CustomModel;
                        if (cm != null)
                        {
                            // The model registered before editing is looked up through the tag and
                            // replaced by the dialog's result.
                            CustomModelRegistry.Instance().ReplaceModel(tag.Model, cm);
                            LibraryToolboxModel.Instance(context.Workspace).FullRefresh();
                        }
                    }
                }
                // Only the first selected entry is edited, so at most one dialog opens per call.
                break;
            }
        }

        /// <summary>
        /// GUI Call Back for custom Models.
        /// </summary>
        /// <param name="context">The calling context.</param>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            if (!Gui.Addin.HasInitialized || !EditEngineeringData.IsEditingED(context.Workspace) || context.View.Name != LibraryToolboxModel.Toolbox)
            {
                context.Visible = context.Enabled = false;
                return;
            }
            DataReference dr = null;
            foreach (var data in context.Workspace.GetView(MaterialBrowserTag.View.DataView).GetSelection<DataReference>())
            {
                // A second data reference means several items are selected in the data view, which
                // hides the entry.
                if (dr != null)
                {
                    context.Visible = context.Enabled = false;
                    return;
                }
                if (data.Type != "Material")
                {
                    context.Visible = context.Enabled = false;
                    return;
                }
                dr = data;
            }
            if (dr == null)
            {
                context.Visible = context.Enabled = false;
                return;
            }
            using (LockHelper.ContainerReadLock(context.QueryContext, dr.Container))
            {
                // Hidden when the container is not an engineering data container, cannot be
                // edited, or is the project's container while a slave cell is being viewed.
                if (!Commands.Util.IsEDContainer(context.QueryContext, dr.Container) || !Gui.Util.IsEDContainerEditable(context.QueryContext, dr.Container) ||
                    (Commands.Util.IsProjectEDContainer(context.QueryContext, dr.Container) && EditEngineeringData.IsViewingSlaveEDCell))
                {
                    context.Visible = context.Enabled = false;
                    return;
                }
                var material = ((Melmedex.Core.IExecutionContext)context.QueryContext).Project.Bind<IMaterial>(dr);
                // With zero or several toolbox entries selected, this returns without setting
                // Visible or Enabled, so the context keeps whatever values it already had.
                if (context.View.GetSelection<IToolboxEntry>().Count != 1)
                    return;
                var visible = false;
                var used = false;
                foreach (var toolboxEntry in context.View.GetSelection<IToolboxEntry>())
                {
                    var tag = toolboxEntry.Tag as CustomModelTag;
                    // The entry for creating a custom model also carries a CustomModelTag, so it
                    // is excluded by comparing its text.
                    if (tag != null && toolboxEntry.Text != Gui.Locale.CreateCustomModel())
                    {
                        visible = true;
                        // The model counts as in use when its name matches a property type on the
                        // master material; the entry then stays visible but disabled.
                        used = Commands.Addin.MasterMaterial.GetPropertyByType(tag.Model.ModelName) != null;
                        break;
                    }
                }
                if (!visible || material == null)
                {
                    context.Visible = context.Enabled = false;
                    return;
                }
                context.Visible = true;
                context.Enabled = !Commands.Util.IsEntitySuppressedForEditing(context.QueryContext, dr) && !used;
            }
        }
    }
}
