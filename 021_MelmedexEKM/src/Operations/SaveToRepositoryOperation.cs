/*
 * Runs the Save to Repository menu action, which uploads either the open project as an archive or
 * local files the user picks. Invoke asks which to save, then runs its guards in order: project
 * saved, connection dialog, open connection, and no cache transfer. It then shows SaveToEkmDialog
 * and, for a project, the archive dialog, and resolves the chosen folder, which must pass
 * CheckRepositoryFolder and then CheckVersionControl. Local files go through UploadFiles. A
 * project goes to SaveToRepositoryCommand unless an archive of that name already exists, in which
 * case the user is steered to Save As or Send Changes.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Queries;
using Melmedex.EKM.Commands;
using Melmedex.EKM.Dialogs;
using Melmedex.EKM.Gui;
using Melmedex.EKM.Models;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Dialogs;
using Melmedex.UI.Standard;
using Melmedex.UI.Toolkit;
using static Melmedex.Core.Locale.Message;


namespace Melmedex.EKM.Operations
{  	
    [GuiOperation(ImageName = "saveToRepository", 
                 AllowNestedOperations = true, Name="Save to Repository")]
	[MenuEntry(MenuPath.File, Priority = 1.22f)]	
    [Visibility(VisibilityOptions.AllowOnlyOnMaster | VisibilityOptions.AllowOnSingleSystem | VisibilityOptions.AsButtonWithPulldown)]
	public class SaveToRepositoryOperation : GuiOperation
	{
		public SaveToRepositoryOperation()
		{
		}

		public override void Invoke(GuiOperationContext context)
		{
            // Yes and No are relabelled below, so this three-button dialog offers Current Project,
            // Local Files or Folder, and Cancel.
            MessageDialog dlg = new MessageDialog(MessageType.Question,
                                    Format("Save to Repository"),
                                    Format("What would you like to save to repository?"),
                                    MessageDialogButtons.YesNoCancel,
                                    MessageDialogButtonAlignment.Left);

            dlg.ChangeYesButtonLabel(" " + Format("Current Project") + " ");
            dlg.ChangeNoButtonLabel(Format("Local Files or Folder"));

            DialogResult userChoice = dlg.ShowDialog();
            if (userChoice == DialogResult.Cancel)
            {
                return;
            }            
            bool isSavingProject = (userChoice == DialogResult.Yes);
            
            // Only a project must pass GuiUtility.IsProjectSaved; local files skip that check.
            if (isSavingProject && !GuiUtility.IsProjectSaved(context))
            {
                return;
            }
            if (!GuiUtility.ValidateAndShowConnectionDialog())
            {
                return;
            }
            if (!RepositoryModel.Instance.IsConnectionOpen())
            {
                return;
            }
            // Both modes are refused with an error dialog while a repository cache transfer is in
            // progress.
            if (FileTransferEventAdapter.Instance.IsCacheTransferInProgress)
            {
                new MessageDialog(MessageType.Error, Format("Save to Repository"), Format("Repository cache transfer in progress.")).ShowDialog();
                return;
            }

            // The shared dialog instance is switched to the chosen mode before it is shown. Its
            // RepositoryFolder and Files are read further down, so they reflect this session's
            // input.
            SaveToEkmDialog.Instance.SetSaveProjectMode(isSavingProject);
            if (SaveToEkmDialog.Instance.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            if (isSavingProject)
            {
                if (GuiUtility.ShowArchiveDialog(context) != DialogResult.OK)
                {
                    return;
                }
            }

            string serverFolder = SaveToEkmDialog.Instance.RepositoryFolder;
            // Backslashes become forward slashes because the folder is later joined with "/" to
            // build paths. For example, "Models\Pumps" becomes "Models/Pumps".
            if (serverFolder.Contains("\\"))
            {
                serverFolder = serverFolder.Replace("\\", "/");
            }

            com.melmedex.ingress.connector.model.ModelObject repoFolder = RepositoryModel.Instance.GetObject(
                serverFolder, true);

            if (!CheckRepositoryFolder(repoFolder))
            {
                return;
            }
            if (!CheckVersionControl(repoFolder))
            {
                return;
            }

            RepositoryAlertSetting alertSetting = RepositoryModel.Instance.AlertSetting;
            // Local files end here: UploadFiles handles per-file conflicts and the upload itself.
            if (!isSavingProject)
            {
                UploadFiles(context.CommandContext, SaveToEkmDialog.Instance.Files, repoFolder);
                return;
            }
           
            string projectPath = context.Project.FileManager.GetProjectFilePath();
            // Builds the expected archive location from the folder, a slash, the project file name
            // without its extension, and the archive extension. For folder "Models/Pumps" and a
            // project file named Valve, this gives "Models/Pumps/Valve" followed by the archive
            // extension.
            string targetObject = serverFolder + "/" + Path.GetFileNameWithoutExtension(projectPath) + FileTypesContainer.ProjectArchive_FileType_Extension;

            // An existing archive is never overwritten. Every path through this block returns, at
            // most after launching another operation.
            if (RepositoryModel.Instance.Repository.DoesFileExist(targetObject))
            {
                MessageDialog dlgError = null;
                string errorMessage = Format("The project {0} already exists in the repository. It cannot be overwritten.", targetObject);

                RepositorySetting setting = RepositoryModel.Instance.Setting;
                // Save As and Send Changes are offered only when the stored setting has a file
                // path, its server and workspace match the current ones, and the project has
                // unsaved edits or a reported local change. Otherwise a plain OK warning is used.
                if (!string.IsNullOrEmpty(setting.FilePath) &&
                    (RepositoryModel.Instance.Server == setting.Server)
                    && RepositoryModel.Instance.Workspace == setting.Workspace)
                {
                    bool isSaveNeeded = IsSaveNeededQuery.InvokeAndWait();
                    if (isSaveNeeded || RepositoryModel.Instance.IsLocalProjectChanged(projectPath))
                    {
                        errorMessage += Format(" To save this project to the repository, you can either save it as a different project first or send your changes to the repository version of the project.");
                        dlgError = new MessageDialog(MessageType.Warning, "Save to Repository", errorMessage, MessageDialogButtons.YesNoCancel);
                        dlgError.ChangeYesButtonLabel(Format("Save As..."));
                        dlgError.ChangeNoButtonLabel(Format("Send Changes..."));
                    }
                }
                if (dlgError == null)
                {
                    errorMessage += Format(" You may first save this local project as a different one and then try to save it to repository.");
                    dlgError = new MessageDialog(MessageType.Warning, "Save to Repository", errorMessage, MessageDialogButtons.OK);
                }
                DialogResult result = dlgError.ShowDialog();
                // OK only comes from the plain warning, so acknowledging it also opens Save As.
                // No, labelled Send Changes, opens SendChangesToRepositoryOperation, and Cancel
                // does nothing.
                if (DialogResult.Yes == result || DialogResult.OK == result)
                {
                    UIManager.Instance.InvokeOperation(typeof(SaveProjectAsOperation));
                }
                else if (DialogResult.No == result)
                {
                    UIManager.Instance.InvokeOperation(typeof(SendChangesToRepositoryOperation));
                }                  
                return;
            }     

			RepositorySetting repoSetting = RepositoryModel.Instance.Setting;
            // With checked-out access control, the user must confirm placing the project under
            // version control. Answering No stops the save.
            if (repoSetting.AccessControl == AccessControlOption.CheckedOut &&
                (DialogResult.No ==
                 new CheckOutDialog(CheckOutDialogType.Checkout, Format("Save to Repository"),
                     Format("This project will be placed under version control. If you check it out, no other user can modifiy it."), null).ShowDialog()))
            {
                return;
            }
            bool varsionControl = repoSetting.AccessControl == AccessControlOption.UnderVersionContron;
			bool checkOut = repoSetting.AccessControl == AccessControlOption.CheckedOut;
			
			try
			{
                // The archive contents, check-out state and description come from the current
                // repository setting. The four alert preferences come from its alert setting.
                SaveToRepositoryCommand.InvokeAndWait(
                    context.CommandContext, serverFolder, RepositoryModel.Instance.Setting.ResultFilesIncluded, RepositoryModel.Instance.Setting.ExternalFilesIncluded,
                    RepositoryModel.Instance.Setting.UserFilesIncluded, varsionControl, checkOut, RepositoryModel.Instance.Setting.CheckedOut,
                    RepositoryModel.Instance.Setting.Description, alertSetting.GetReceiveModifiedAlerts(),
                    alertSetting.GetReceiveDownloadAlerts(), alertSetting.GetReceiveVersionControlAlerts(), alertSetting.GetReceiveLifecycleAlerts());
			}
            catch (CommandFailedException error)
			{
                // Only a ProjectArchiveException found inside the command failure is handled here;
                // anything else is rethrown unchanged by throw.
                ProjectArchiveException projectArchiveException = ProjectUtility.GetRealException<ProjectArchiveException>(error);
                if (projectArchiveException == null)
                {
                    throw;
                }

                // The archive error is shown, published as a warning, and announced with a
                // ProjectOperationFailed event that is waited on before Invoke returns.
                MessageDialog errorDialog = new MessageDialog(MessageType.Error, "MELMEDEX Workbench", projectArchiveException.Message, projectArchiveException.Details);
                errorDialog.ShowDialog();
                ProjectUtility.PublishException(projectArchiveException, projectArchiveException.Message, MessageType.Warning);
                UIManager.Instance.EventManager.PublishAndWait(new ProjectRelatedEvent("ProjectOperationFailed"));                   
			}
		}
		
        /// <summary>
        /// Always visible and never disabled here, unlike Send Changes.
        /// </summary>
        public override void GuiItemCallBack(GuiInformationContext context)
		{
            context.Visible = true;
		}

        /// <summary>
        /// Returns false after an error dialog when the current user cannot write the object. Under
        /// version control, it must be checked out to RepositoryModel.Instance.User. Outside
        /// version control, it must not be locked by anyone else. For example, a controlled object
        /// with no checked-out user fails, while an uncontrolled, unlocked object passes.
        /// </summary>
        bool CheckVersionControl(com.melmedex.ingress.connector.model.ModelObject obj)
        {
            string path = obj.GetViewPath();
            string checkedOutUser = Repository.GetCheckedOutUserName(obj);
            if (obj.IsUnderVersionControl())
            {
                if (string.IsNullOrEmpty(checkedOutUser))
                {
                    new MessageDialog(MessageType.Error,
                                       Format("Error"),
                                       Format("Cannot save to: '{0}' It is not checked out to you.", path)).ShowDialog();
                    return false;
                }
                else if (checkedOutUser != RepositoryModel.Instance.User)
                {
                    new MessageDialog(MessageType.Error,
                                       Format("Error"),
                                       Format("Cannot save to: '{0}' It is checked out by {1}.", path, checkedOutUser)).ShowDialog();
                    return false;
                }
            }
            else if (Repository.IsLocked(obj) && checkedOutUser != RepositoryModel.Instance.User)
            {
                new MessageDialog(MessageType.Error,
                                   Format("Error"),
                                   Format("Cannot save to: '{0}' It is locked by {1}.", path, checkedOutUser)).ShowDialog();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rejects remote folders and folders without "create" permission, showing an error for the
        /// first rule that fails.
        /// </summary>
        bool CheckRepositoryFolder(com.melmedex.ingress.connector.model.ModelObject obj)
        {
            string path = obj.GetViewPath();
            if (RepositoryModel.Instance.Repository.IsRemote(obj))
            {
                new MessageDialog(MessageType.Error,
                                   Format("Error"),
                                   Format("Cannot save to: '{0}' The folder is a remote folder.", path)).ShowDialog();
                return false;
            }
            if (!obj.HasPermission("create"))
            {
                new MessageDialog(MessageType.Error,
                                   Format("Error"),
                                   Format("Cannot save to: '{0}' You do not have create permission.", path)).ShowDialog();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Collects the files to upload. Each file's repository path is the folder view path plus
        /// the file name. If that path already exists, the file must pass CheckVersionControl and a
        /// Skip/Overwrite prompt. A failed check or Cancel abandons the whole upload, including
        /// files already accepted.
        /// </summary>
        void UploadFiles(IProtectedContext context, List<string> files, com.melmedex.ingress.connector.model.ModelObject repoFolder)
        {
            List<string> validatedFiles = new List<string>();
            string folderInRepository = repoFolder.GetViewPath();
            foreach (string file in files)
            {
                string fileInRepository = folderInRepository + "/" + System.IO.Path.GetFileName(file);
                // Project files are stored as archives, so their repository name swaps the project
                // extension for the archive extension.
                if (Path.GetExtension(file) == FileTypesContainer.Project_FileType_Extension)
                {
                    fileInRepository = Path.ChangeExtension(fileInRepository, FileTypesContainer.ProjectArchive_FileType_Extension);
                }

                com.melmedex.ingress.connector.model.ModelObject obj = RepositoryModel.Instance.GetObject(fileInRepository, true);
                if (obj != null)
                {
                               
                    if (!CheckVersionControl(obj))
                    {
                        return;
                    }
                    string message = Format("{0} already exists in the repository.", fileInRepository);

                    MessageDialog dlg = new MessageDialog(MessageType.Warning,
                                            Format("Save to Repository"),
                                            message,
                                            MessageDialogButtons.YesNoCancel);
                    dlg.ChangeYesButtonLabel(Format("Skip"));
                    dlg.ChangeNoButtonLabel(Format("Overwrite"));
                    
                    // Yes, labelled Skip, leaves this file out and moves on. No, labelled
                    // Overwrite, falls through and adds the file. Cancel drops every file.
                    DialogResult userChoice = dlg.ShowDialog();
                    if (userChoice == DialogResult.Cancel)
                    {
                        return;
                    }
                    else if (userChoice == DialogResult.Yes)
                    {
                        continue;
                    }
                }
                validatedFiles.Add(file);
            }
            
            // The accepted list is passed on even when every file was skipped. The fixed boolean
            // flags and the setting's description are the upload options.
            UploadToRepositoryCommand.InvokeAndWait(
                context, validatedFiles, repoFolder.GetViewPath(), false, false, false, RepositoryModel.Instance.Setting.Description, true, false,
                false, false, false);
		}
	}
}
