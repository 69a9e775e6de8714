/*
 * Provides a context menu item that shows the validation message for a material or a property data
 * entry in a message box and, when a fix object comes back, offers to apply it. Both methods act
 * only on a single selection: a material row in the outline model of the Data view, or a property
 * data row in the detail model of the Property view. Validation is always read under a container
 * read lock. The callback shows the item when the validation call returns false, or for a material
 * whose state is Intact. Invoke follows the same tests and returns without a dialog while the
 * result stays true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.DataModel;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Coordinate = Melmedex.UI.Views.TableModel.Coordinate;
using Melmedex.EngineeringData.Gui.Models;
using data = Melmedex.EngineeringData.DataModel;

namespace Melmedex.EngineeringData.Gui.Operations
{
    [GuiOperation("Display Validation Failure")]
    [ContextMenuEntry(Priority = 30.1f)]
    [Visibility(AttributeOptions.FilterItem | AttributeOptions.ContextMenuItem | AttributeOptions.GroupedItem)]
    /// <summary>
    // Display a message box for a validation failure.
    /// </summary>
    public class GetInvalidStateMessage : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        // Display a message box for a validation failure.
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
            // This starts as false, so a view that matches neither branch, or a selection that is
            // not exactly one item, still reaches the message box with the default text.
            bool failure = false;
            string message = string.Empty;
            Melmedex.EngineeringData.Validation.IFixValidation fix = null;

            // Get selected material reference in outline.
            List<Melmedex.Core.DataModel.DataReference> drMaterial = null;
            // The Data view counts only when its table model is the same instance as the
            // workspace's outline model.
            if (context.View.Name == "Data" && Object.ReferenceEquals((context.View as TableView).TableModel, OutlineModel.Instance(context.Workspace)))
            {
                drMaterial = Util.GetSelectedEntityInOutline(context.View, "Material", false, false);
                if (drMaterial != null && drMaterial.Count == 1)
                {
                    // The lock covers only the validation read and is released before the material
                    // state command runs.
                    using (Melmedex.EngineeringData.Utilities.Locking.LockHelper.ContainerReadLock(context.CommandContext, drMaterial[0].Container))
                    {
                        failure = ValidationUtil.GetValidation(context.CommandContext, drMaterial[0], out message, out fix);
                    }

                    Melmedex.Core.Commands.Output<string> materialState = new Melmedex.Core.Commands.Output<string>();
                    // A material that fails the check but whose state is Intact shows its state
                    // text instead, and clearing the flag lets it reach the message box.
                    if (failure && GetMaterialState.InvokeAndWait(context.CommandContext, drMaterial[0], materialState) == Core.EnumState.Intact)
                    {
                        message = materialState.Get();
                        failure = false;
                    }
                }
            }
            else if (context.View.Name == "Property" && Object.ReferenceEquals((context.View as TableView).TableModel, DetailModel.Instance(context.Workspace)))
            {
                // Get the selected property data in the property view.
                drMaterial = Util.GetSelectedPropertyDataInPropertyView(context.View, false, false);
                if (drMaterial != null && drMaterial.Count == 1)
                {
                    Melmedex.Core.DataModel.DataReference owner = null;
                    using (Melmedex.EngineeringData.Utilities.Locking.LockHelper.ContainerReadLock(context.CommandContext, drMaterial[0].Container))
                    {
                        // Validation runs only when the selected property data has an owning
                        // material; with no owner, failure stays false and the default message is
                        // shown.
                        owner = Melmedex.EngineeringData.Commands.Util.GetOwnerMaterial(context.CommandContext, drMaterial[0]);
                    }

                    if (owner != null)
                    {
                        using (Melmedex.EngineeringData.Utilities.Locking.LockHelper.ContainerReadLock(context.CommandContext, drMaterial[0].Container))
                        {
                            failure = ValidationUtil.GetValidation(context.CommandContext, drMaterial[0], out message, out fix);
                        }
                    }
                }
            }

            if (failure)
            {
                return;
            }

            // An empty message falls back to the localized no-validation text, and a fix replaces
            // either text with its own message.
            string displayMessage = string.IsNullOrEmpty(message) ? Locale.NoValidationMessage : message;
            MessageBoxButtons mbButtons = MessageBoxButtons.OK;
            // Yes/No buttons appear only when a fix exists, so Yes can come back only in that case
            // and fix is not null where it is applied.
            if (fix != null)
            {
                displayMessage = fix.Message;
                mbButtons = MessageBoxButtons.YesNo;
            }

            DialogResult result = MessageBox.Show(UIManager.Instance.MainWindow.Window, displayMessage, Locale.InvalidMaterial, MessageBoxType.Information, mbButtons);
            if (result == DialogResult.Yes)
            {
                fix.Fix(context.CommandContext);
            }
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Not running inside an engineering data editing session, so the item is hidden and
            // disabled.
            if (!Addin.HasInitialized || !EditEngineeringData.IsEditingED(context.Workspace))
            {
                // Not running from an ED cell, disable.
                context.Visible = context.Enabled = false;
                return;
            }

            // A row index of zero or below means a header was clicked, and a header has no entity
            // to report on.
            if (context.Source is Coordinate && (context.Source as Coordinate).ViewRowIndex <= 0)
            {
                // Clicked on a row header or col header.
                context.Visible = context.Enabled = false;
                return;
            }

            // Get selected material reference in outline.
            List<Melmedex.Core.DataModel.DataReference> drMaterial = null;
            if (context.View.Name == "Data" && Object.ReferenceEquals((context.View as TableView).TableModel, OutlineModel.Instance(context.Workspace)))
            {
                drMaterial = Util.GetSelectedEntityInOutline(context.View, "Material", false, false);
                if (drMaterial == null || drMaterial.Count != 1)
                {
                    context.Visible = context.Enabled = false;
                    return;
                }

                bool failure = false;
                string message = string.Empty;
                // The callback uses the query context, not the command context, for locks and
                // reads, and it calls the overload that has no fix output.
                using (Melmedex.EngineeringData.Utilities.Locking.LockHelper.ContainerReadLock(context.QueryContext, drMaterial[0].Container))
                {
                    failure = ValidationUtil.GetValidation(context.QueryContext, drMaterial[0], out message);
                    if (!failure)
                    {
                        context.Visible = context.Enabled = true;
                        return;
                    }
                }

                Melmedex.Core.Commands.Output<string> materialState = new Melmedex.Core.Commands.Output<string>();
                // This is reached only when validation returned true; the item still shows if the
                // material state is Intact, which matches the message swap in Invoke.
                if (GetMaterialState.InvokeAndWait(context.QueryContext, drMaterial[0], materialState) == Core.EnumState.Intact)
                {
                    context.Visible = context.Enabled = true;
                    return;
                }
            }
            else if (context.View.Name == "Property" && Object.ReferenceEquals((context.View as TableView).TableModel, DetailModel.Instance(context.Workspace)))
            {
                // Get the selected property data in the property view.
                drMaterial = Util.GetSelectedPropertyDataInPropertyView(context.View, false, false);
                if (drMaterial == null || drMaterial.Count != 1)
                {
                    context.Visible = context.Enabled = false;
                    return;
                }

                Melmedex.Core.DataModel.DataReference owner = null;
                using (Melmedex.EngineeringData.Utilities.Locking.LockHelper.ContainerReadLock(context.QueryContext, drMaterial[0].Container))
                {
                    owner = Melmedex.EngineeringData.Commands.Util.GetOwnerMaterial(context.QueryContext, drMaterial[0]);
                }

                if (owner != null)
                {
                    Melmedex.Core.Commands.Output<string> message = new Melmedex.Core.Commands.Output<string>();
                    // Here property data is checked against its owner with
                    // ValidateMaterialPropertyData, whereas Invoke uses
                    // ValidationUtil.GetValidation; the item shows when this call returns false.
                    if (!Melmedex.EngineeringData.Commands.ValidateMaterialPropertyData.InvokeAndWait(context.QueryContext, drMaterial[0], owner, message))
                    {
                        context.Visible = context.Enabled = true;
                        return;
                    }
                }
            }

            // No material args to config so disable.
            context.Visible = context.Enabled = false;
            return;
        }
    }
}
