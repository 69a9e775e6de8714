/*
 * Checks out the repository project after a Yes/No confirmation. Invoke validates with
 * CheckOutCommand.ThrowIfInvalid and runs CheckOutCommand on Yes. GuiItemCallBack enables the
 * entry only when a repository setting exists, validation passes, and the object is not already
 * checked out by the current user.
 */
using System;
using Melmedex.UI.Attributes;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Dialogs;
using Melmedex.Core.Commands;
using Melmedex.Core.Messaging;
using Melmedex.EKM.Commands;
using Melmedex.EKM.Dialogs;
using Melmedex.EKM.Gui;
using Melmedex.EKM.Models;
using com.melmedex.ingress.client.api;

namespace Melmedex.EKM.Operations
{
    [MenuEntry("File, Manage Repository Project", Priority = 1.68F)]
    [VisibilityAttribute(AttributeOptions.AllButBatch)]
    [GuiOperation("Check Out...")]
    public class CheckOutOperation : Melmedex.UI.GuiOperation
    {
        public override void Invoke(Melmedex.UI.GuiOperationContext context)
        {
            try
            {
                string filePath = RepositoryModel.Instance.Setting.FilePath;
                
                // Validation runs before the question, so an invalid state is reported through the
                // general catch and no prompt appears.
                CheckOutCommand.ThrowIfInvalid(filePath, true);

                DialogResult result = new MessageDialog(
                    MessageType.Question,
                    "Check Out",
                    Core.Locale.Message.Format("This action will allow you (and prevent others) to modify the project. Do you want to proceed?"),
                    MessageDialogButtons.YesNo).ShowDialog();

                // Only Yes proceeds; any other result returns without changes.
                if (DialogResult.Yes != result)
                {
                    return;
                }
                
                CheckOutCommand.InvokeAndWait(context.CommandContext, RepositoryModel.Instance.Setting.FilePath);
            }
            catch (ConnectionClosedException)
            {
                GuiUtility.ShowDisconnectedMessage();
            }
            catch (Exception e)
            {
                // Errors other than a closed connection are shown with their message in a warning.
                new MessageDialog(MessageType.Warning, Core.Locale.Message.Format("Error"), e.Message).ShowDialog();
            }
        }

        public override void GuiItemCallBack(Melmedex.UI.GuiInformationContext context)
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
                // ThrowIfInvalid returns the repository object, which is reused here to read its
                // checked-out user.
                var modelObject = CheckOutCommand.ThrowIfInvalid(RepositoryModel.Instance.Setting.FilePath, false);

                string checkedOutUser = Repository.GetCheckedOutUserName(modelObject);
                // Example: if RepositoryModel.User equals the name returned for the object, the
                // entry stays disabled; a different or empty name enables it.
                if (checkedOutUser == RepositoryModel.Instance.User)
                {
                    return; // already checked out by this user
                }
            }
            catch 
            {
                return; // async exit
            }

            context.Enabled = true;
        }
    }
}
