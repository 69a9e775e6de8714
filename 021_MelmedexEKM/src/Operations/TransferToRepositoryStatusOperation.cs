/*
 * Opens the transfer status dialog, but only when the repository connection is open and the file
 * transfer adapter reports a cache transfer; otherwise Invoke returns without any message. A
 * connection closed while the dialog runs shows the disconnected message. Other exceptions show
 * their text in an error dialog.
 */
using System;

using Melmedex.Core.Messaging;
using Melmedex.EKM.Commands;
using Melmedex.EKM.Dialogs;
using Melmedex.EKM.Gui;
using Melmedex.EKM.Models;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Dialogs;
using Melmedex.Core.Locale;
using static Melmedex.Core.Locale.Message;

namespace Melmedex.EKM.Operations
{
    [GuiOperation(Name = "Transfer to Repository Status")]
    [Visibility(VisibilityOptions.AllowOnlyOnMaster | VisibilityOptions.AllowOnSingleSystem | VisibilityOptions.AsButtonWithPulldown)]
    [MenuEntry(MenuPath.File, Priority = 1.6f)]	
    public class TransferToRepositoryStatusOperation : GuiOperation
    {
        public TransferToRepositoryStatusOperation()
        {
        }

        public override void Invoke(GuiOperationContext context)
        {
            if (!RepositoryModel.Instance.IsConnectionOpen())
            {
                return;
            }
            if (!FileTransferEventAdapter.Instance.IsCacheTransfer)
            {
                return;
            }
            try
            {
                new TransferStatusDialog().ShowDialog();
            }
            catch (com.melmedex.ingress.client.api.ConnectionClosedException)
            {
                GuiUtility.ShowDisconnectedMessage();
            }
            catch (Exception e)
            {
                new MessageDialog(MessageType.Error,
                   Format("Error"),e.Message).ShowDialog();
            }
        }

        public override void GuiItemCallBack(GuiInformationContext context)
        {
            context.Visible = true;
            // Enabled only while IsCacheTransferInProgress is set, a separate property from the
            // IsCacheTransfer flag that Invoke checks.
            context.Enabled = FileTransferEventAdapter.Instance.IsCacheTransferInProgress;
        }
    }

}
