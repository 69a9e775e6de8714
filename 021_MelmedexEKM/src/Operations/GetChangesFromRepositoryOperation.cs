namespace Melmedex.EKM.Operations
{
    using System;
    using Melmedex.Core.Messaging;
    using Melmedex.EKM.Gui;
    using Melmedex.EKM.Models;
    using Melmedex.UI;
    using Melmedex.UI.Attributes;
    using Melmedex.UI.Dialogs;
    using Melmedex.UI.Toolkit;
    using com.melmedex.ingress.client.api;

    [GuiOperation("Get Changes from Repository", AllowNestedOperations = true, ImageName = "getChanges")]
    [MenuEntry("File", Priority = 1.5F)]
    [VisibilityAttribute(AttributeOptions.AllButBatch)]
    public class GetChangesFromRepositoryOperation : Melmedex.UI.GuiOperation
    {
        // this menu item will get the latest project and files in this session.
        public override void Invoke(GuiOperationContext context)
        {
            // Both paths are read before the try, so an error here is not caught by the handlers
            // below.
            string projectFilePath = context.Project.FileManager.GetProjectFilePath();
            string repositoryFilePath = RepositoryModel.Instance.Setting.FilePath;
            try
            {
                if (RepositoryModel.Instance.Setting.Exist)
                {
                    // The project is fetched before the files.
                    GuiUtility.GetProjectChangesFromRepository(context.CommandContext);
                }

                // Files are checked even for projects not linked to the repository; true is passed
                // here, while the project-replace path passes false.
                GuiUtility.GetFilesChangesFromEkm(context.CommandContext, true);
                
            }
            catch (ConnectionClosedException)
            {
                GuiUtility.ShowDisconnectedMessage();
            }
            catch (Exception e)
            {
                new MessageDialog(MessageType.Warning, Core.Locale.Message.Format("Error"), e.Message).ShowDialog();
            }
        }

        public override void GuiItemCallBack(GuiInformationContext context)
        {
            // Default disable.
            context.Visible = true; // Cancel is a visible option, so that the user can set focus on the dlg. Keep it visible to make sure the user knows it's busy.
            context.Enabled = false;

            // Disabled during a cache transfer but left visible, so the user can tell a transfer
            // is still running.
            if (FileTransferEventAdapter.Instance.IsCacheTransferInProgress)
            {
                return;
            }

            // Ignition
            if (RepositoryModel.Instance.Setting.Exist && RepositoryModel.Instance.RepositoryProjectChanged) // project from repository
            {
                context.Enabled = true;
                return;
            }

            // Without a changed repository project, it is enabled only when imported repository
            // files exist.
            context.Enabled = RepositoryModel.HasImportedRepositoryFiles();
        }
    } // end of this class
}
