/*
 * Sends local project changes through GuiUtility.SendChangesToRepository. A closed connection
 * becomes the standard disconnected message, and any other exception becomes an error dialog with
 * its text. The menu item stays visible but is enabled only when CanExecute holds.
 */
using System;

using Melmedex.EKM.Gui;
using Melmedex.EKM.Models;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Dialogs;
using Melmedex.Core.Locale;
using Melmedex.Core.Persistence.Queries;
using Melmedex.Core.FileManagement.Queries;
using static Melmedex.Core.Locale.Message;


namespace Melmedex.EKM.Operations
{  	
    [GuiOperation(ImageName = "sendChanges", Name="Send Changes to Repository", AllowNestedOperations = true)]
	[MenuEntry(MenuPath.File, Priority = 1.42f)]
    [Visibility(VisibilityOptions.AllowOnlyOnMaster | VisibilityOptions.AllowOnSingleSystem | VisibilityOptions.AsButtonWithPulldown)]
	public class SendChangesToRepositoryOperation : GuiOperation
	{
		public SendChangesToRepositoryOperation()
		{
		}

        public override void Invoke(GuiOperationContext context)
		{
            try
            {
                GuiUtility.SendChangesToRepository(context);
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
            context.Visible = true;
            context.Enabled = CanExecute();
        }

        /// <summary>
        /// True only when a repository setting exists, no cache transfer is in progress, and there
        /// is something to send: unsaved edits, or a change RepositoryModel reports for the project
        /// file. The save-needed and project-file queries run on each menu refresh that gets past
        /// the first two checks.
        /// </summary>
        public static bool CanExecute()
        {
            if (!RepositoryModel.Instance.Setting.Exist)
            {
                return false;
            }
            
            if (FileTransferEventAdapter.Instance.IsCacheTransferInProgress)
            {
                return false;
            }

            bool isSaveNeeded = IsSaveNeededQuery.InvokeAndWait();
            string projectFile = GetProjectFileQuery.InvokeAndWait();
            bool isLocalProjectChanged = RepositoryModel.Instance.IsLocalProjectChanged(projectFile);
            if (!isSaveNeeded && !isLocalProjectChanged)
            {
                return false;
            }
            
            return true;
        }
	}
}
