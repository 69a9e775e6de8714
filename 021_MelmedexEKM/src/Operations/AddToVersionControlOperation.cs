/*
 * Places the repository copy of the current project under version control after confirmation.
 * Invoke validates the stored file path with AddToVersionControlCommand.ThrowIfInvalid and shows a
 * CheckOutDialog. On OK it runs the command with the check-out value read from RepositoryModel.
 * GuiItemCallBack enables the entry only when a repository setting exists and the same validation
 * passes.
 */
namespace Melmedex.EKM.Operations
{
    using System;
    using Melmedex.Core.Commands;
    using Melmedex.Core.Messaging;
    using Melmedex.EKM.Commands;
    using Melmedex.EKM.Dialogs;
    using Melmedex.EKM.Gui;
    using Melmedex.EKM.Models;
    using Melmedex.UI;
    using Melmedex.UI.Attributes;
    using Melmedex.UI.Dialogs;
    using Melmedex.UI.Toolkit;
    using com.melmedex.ingress.client.api;

    [MenuEntry("File, Manage Repository Project", Priority = 1.65f)]
    [VisibilityAttribute(AttributeOptions.AllButBatch)]
    [GuiOperation("Add to Version Control...")]
    public class AddToVersionControlOperation : Melmedex.UI.GuiOperation
    {
        public override void Invoke(GuiOperationContext context)
        {
            try
            {
                string filePath = RepositoryModel.Instance.Setting.FilePath;

                // Validation runs before any dialog, so an invalid state shows up as the exception
                // message in the general catch. The callback makes the same check with false
                // instead of true.
                AddToVersionControlCommand.ThrowIfInvalid(filePath, true);
                
                DialogResult result = new Melmedex.EKM.Dialogs.CheckOutDialog(
                    CheckOutDialogType.CheckOutValue,
                    Core.Locale.Message.Format("Add to Version Control"),
                    Core.Locale.Message.Format("This action will place the project under version control. Do you want to proceed?"),
                    Core.Locale.Message.Format("Note: If you want to send changes to the repository copy, you need to check out the project.")).ShowDialog();

                if (DialogResult.OK == result)
                {
                    // CheckOutValue is read from RepositoryModel after the dialog closes. Any
                    // result other than OK does nothing.
                    AddToVersionControlCommand.InvokeAndWait(context.CommandContext, RepositoryModel.Instance.Setting.FilePath, RepositoryModel.Instance.CheckOutValue);
                }
            }
            catch (ConnectionClosedException)
            {
                GuiUtility.ShowDisconnectedMessage();
            }
            catch (Exception e)
            {
                // ConnectionClosedException must be caught first, because C# requires the more
                // specific catch before the general one. Every other failure shows its message in
                // a warning.
                new MessageDialog(MessageType.Warning, Core.Locale.Message.Format("Error"), e.Message).ShowDialog();
            }
        }

        public override void GuiItemCallBack(GuiInformationContext context)
        {
            // Default
            context.Enabled = false;

            // Ignition
            if (false == RepositoryModel.Instance.Setting.Exist)
            {
                return; // async exit
            }

            try
            {
                // Any exception from the check leaves the entry disabled.
                AddToVersionControlCommand.ThrowIfInvalid(RepositoryModel.Instance.Setting.FilePath, false);
            }
            catch  
            {
                return; // async exit
            }

            context.Enabled = true;
        }
    }
}
