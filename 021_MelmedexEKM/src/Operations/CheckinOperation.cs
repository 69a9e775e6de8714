/*
 * Checks in the repository project after confirmation. Invoke validates the stored file path with
 * CheckInCommand.ThrowIfInvalid and shows a CheckOutDialog that takes comments. On OK it runs
 * CheckInCommand with the check-in comments and check-out value read from RepositoryModel.
 * GuiItemCallBack enables the entry only when a repository setting exists and the validation
 * passes.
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
    [MenuEntry("File, Manage Repository Project", Priority = 1.67F)]
    [VisibilityAttribute(AttributeOptions.AllButBatch)]
    [GuiOperation("Check In...")]
    public class CheckinOperation : Melmedex.UI.GuiOperation
    {
        public override void Invoke(Melmedex.UI.GuiOperationContext context)
        {
            try
            {
                string filePath = RepositoryModel.Instance.Setting.FilePath;
                
                // Validation comes before the dialog; if it throws, its message is shown by the
                // general catch.
                CheckInCommand.ThrowIfInvalid(filePath, true);
                
                DialogResult result = new Melmedex.EKM.Dialogs.CheckOutDialog(
                    CheckOutDialogType.CheckInCheckOutComments,
                    Core.Locale.Message.Format("Check In"),
                    Core.Locale.Message.Format("This action will check in previously sent changes to the project. Do you want to proceed?"),
                    Core.Locale.Message.Format("Note: If you want to send changes to the repository copy, you need to check out the project.")).ShowDialog();

                if (DialogResult.OK == result)
                {
                    // The comments and check-out value come from RepositoryModel after the dialog
                    // closes. The file path is read again here rather than taken from filePath.
                    CheckInCommand.InvokeAndWait(context.CommandContext, RepositoryModel.Instance.Setting.FilePath, RepositoryModel.Instance.CheckinComments, RepositoryModel.Instance.CheckOutValue);
                }
            }
            catch (ConnectionClosedException)
            {
                GuiUtility.ShowDisconnectedMessage();
            }
            catch (Exception e)
            {
                // Every failure other than a closed connection is shown as a warning carrying the
                // exception message.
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
                // The callback passes false where Invoke passes true. Any exception leaves the
                // entry disabled.
                CheckInCommand.ThrowIfInvalid(RepositoryModel.Instance.Setting.FilePath, false);
            }
            catch
            {
                return; // async exit
            }

            context.Enabled = true;
        }
    }
}
