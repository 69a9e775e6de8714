/*
 * Undoes the checkout of the file path stored in the repository setting. It first needs
 * UndoCheckOutCommand.ThrowIfInvalid to accept that path and the user to confirm the undo-checkout
 * dialog. Failures from validation or the command end as a disconnected message or an error dialog
 * with the exception text.
 */
using System;

using Melmedex.EKM.Commands;
using Melmedex.EKM.Gui;
using Melmedex.EKM.Models;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Dialogs;
using Melmedex.UI.Toolkit;
using Melmedex.Utilities;
using Melmedex.Core.Locale;
using static Melmedex.Core.Locale.Message;

namespace Melmedex.EKM.Operations
{  	
    [GuiOperation(Name="Undo Checkout...")]
	[MenuEntry("File, Manage Repository Project", Priority = 1.69f)]
    [Visibility(VisibilityOptions.AllowOnlyOnMaster | VisibilityOptions.AllowOnSingleSystem | VisibilityOptions.AsButtonWithPulldown)]
	public class UndoCheckOutOperation : GuiOperation
	{
		public UndoCheckOutOperation()
		{
		}

		public override void Invoke(GuiOperationContext context)
		{
			try
			{
				UndoCheckOutCommand.ThrowIfInvalid(RepositoryModel.Instance.Setting.FilePath, true);
                if (DialogResult.Yes == GuiUtility.GetUndoCheckoutDialog().ShowDialog())
                {
                    UndoCheckOutCommand.InvokeAndWait(context.CommandContext, RepositoryModel.Instance.Setting.FilePath);
                }
            }
            catch (com.melmedex.ingress.client.api.ConnectionClosedException)
            {
                GuiUtility.ShowDisconnectedMessage();
            }
            catch (Exception e)
            {
                new MessageDialog(Melmedex.Core.Messaging.MessageType.Error,
                                   Format("Error"),
                                   e.Message).ShowDialog();
            }
		}

        public override void GuiItemCallBack(GuiInformationContext context)
		{
			// The item starts disabled. It is enabled only when a repository setting exists and
			// ThrowIfInvalid, called with false, throws nothing; any exception just leaves it
			// disabled.
			context.Enabled = false;
			if (!RepositoryModel.Instance.Setting.Exist)
			{
				return;
			}
			try
			{
				UndoCheckOutCommand.ThrowIfInvalid(RepositoryModel.Instance.Setting.FilePath, false);
			}
			catch
			{
				return;
			}
			context.Enabled = true;
		}
	}
}
