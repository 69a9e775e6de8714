/*
 * Lets the user pick repository items and bring them to the local machine. A single project or
 * project-archive file is downloaded as a local project and opened, while any other selection is
 * downloaded into the current project's repository-files directory. Invoke first requires an open
 * connection and no cache transfer in progress, then shows the shared OpenFromEkmDialog starting
 * in the expanded permanent-files folder and checks that every chosen path exists in the
 * repository. CheckRepositoryObject gates each item on download permission and on remote, modify,
 * check-out and lock warnings, and CheckLocalFiles drops items already present locally. Any failed
 * check or No answer stops that item or the whole operation.
 */
using System.Collections.Generic;
using System.IO;

using Melmedex.Core.Preference.Queries;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;
using Melmedex.EKM.Commands;
using Melmedex.EKM.Dialogs;
using Melmedex.EKM.Gui;
using Melmedex.EKM.Models;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Dialogs;
using Melmedex.UI.Standard;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.Utilities;
using Melmedex.UI.Toolkit;

using com.melmedex.ingress.connector.model;

namespace Melmedex.EKM.Operations
{
    /// <summary>
    /// Operation for opening an repository project/files.
    /// </summary>    
    [VisibilityAttribute(AttributeOptions.View | AttributeOptions.NonViewMode),
    GuiOperationAttribute("Open from Repository", ImageName = "openFromRepository", AllowNestedOperations = true),
    MenuEntryAttribute("File", Priority = 1.3f)]
    public class OpenFromRepositoryOperation : GuiOperation
    {
        #region Constructors


        /// <summary>
        /// Constructor.
        /// </summary>
        public OpenFromRepositoryOperation()
        {
        }

        #endregion

        #region Functions


        /// <summary>
        /// Performs the operation.
        /// </summary>
        /// <param name="context">The context.</param>
        public override void Invoke(GuiOperationContext context)
        {
            // A false result means no usable connection was set up, so nothing else runs.
            if (!GuiUtility.ValidateAndShowConnectionDialog())
                return;

            // The repository calls below need an open connection, so the operation stops silently
            // if none is open even after validation.
            if (!RepositoryModel.Instance.IsConnectionOpen())
                return;

            // Opening is refused while a cache transfer runs; the same flag also disables the
            // Manage Repository Project menu.
            if (FileTransferEventAdapter.Instance.IsCacheTransferInProgress)
            {
                new MessageDialog(Core.Messaging.MessageType.Error, Message.Format("Open from Repository"), Message.Format("Repository cache transfer in progress.")).ShowDialog();
                return;
            }

            // The preference path is expanded before it seeds the dialog, so the initial folder is
            // a real location.
            var folder = (string)GetPreferenceValueQuery.InvokeAndWait(context.CommandContext, "ProjectPermanentFilesFolder");
            folder = ApplicationConfiguration.DefaultConfiguration.PathExpander.Expand(folder);

            // The dialog is a shared instance, so its Files and LocalPath are read right after
            // this ShowDialog call, while they still hold the current selection.
            OpenFromEkmDialog dialog = OpenFromEkmDialog.Instance;
            dialog.SetInitialFolder(folder);

            DialogResult result = dialog.ShowDialog();
            if (result != DialogResult.OK)
                return;

            // OK with an empty selection is reported as an error rather than ignored.
            if (dialog.Files.Count == 0)
            {
                new MessageDialog(Core.Messaging.MessageType.Error, Message.Format("Open from Repository"), Message.Format("No files specified.")).ShowDialog();
                return;
            }

            // Every path must exist in the repository as a file or a folder. The first missing
            // path stops the whole operation, so a partly valid selection downloads nothing.
            foreach (string file in dialog.Files)
            {
                if (!RepositoryModel.Instance.Repository.DoesFileExist(file) && !RepositoryModel.Instance.Repository.DoesFolderExist(file))
                {
                    new MessageDialog(Core.Messaging.MessageType.Error, Message.Format("Error"), Message.Format("Could not find {0} in the repository.", file)).ShowDialog();
                    return;
                }
            }

            // The project branch runs only when exactly one path is selected and it ends in the
            // project or project-archive extension. Two projects, or a project plus another file,
            // go to the plain download branch instead.
            if (dialog.Files.Count == 1 && (dialog.Files[0].EndsWith(FileTypesContainer.ProjectArchive_FileType_Extension) ||
                                            dialog.Files[0].EndsWith(FileTypesContainer.Project_FileType_Extension)))
            {
                // one file, and it is either a project or project archive, open the project
                var path = dialog.Files[0];

                // The object is checked with checkModify true, so the modify-permission, check-out
                // and lock prompts all run before the current project is touched.
                var obj = RepositoryModel.Instance.GetObject(path, true);
                if (!CheckRepositoryObject(obj, true))
                    return;

                // before we opening the project, we need to check the current project if it's changed, if changed, ask user to save, if not save, return
                if (!ProjectOperationUtility.ModifiedProjectHandler(context, Message.Format("open from repository")))
                    return;

                // as part of EKM integration, if project is located on the repository, then
                // a local copy of the project file should be downloaded and the project should be
                // opened from the local machine, NOT from the repository
                var projectFileName = Path.GetFileName(path).Replace(FileTypesContainer.ProjectArchive_FileType_Extension, FileTypesContainer.Project_FileType_Extension);
                // The archive extension is swapped for the project extension, so Designs/board
                // plus the archive extension becomes board plus the project extension inside
                // dialog.LocalPath. The overwrite and lock checks run against this local path.
                var projectPath = Path.Combine(dialog.LocalPath, projectFileName);

                // checks for new project overwrite
                if (!ProjectOperationUtility.ProjectOverwriteCheck(projectPath))
                    return;

                // Check .lock file
                if (!ProjectOperationUtility.ProjectLockCheck(projectPath, Message.Format("save"), context.CommandContext))
                    return;


                // Set the project file folder
                OptionsHelper.SetProjectFileUIFolder(Path.GetDirectoryName(projectPath));

                // The Schematic workspace is used unless IsASimMode is set, in which case WebUI is
                // used. It is activated before the open command runs.
                string workspace = "Schematic";
                if (ApplicationConfiguration.DefaultConfiguration.IsASimMode)
                    workspace = "WebUI";
                Melmedex.UI.Workspaces.Workspace.ActivateWorkspace(workspace);

                try
                {
                    // The shared CheckOutValue is passed through unchanged. A failure arrives as
                    // CommandFailedException, and its inner cause decides the handling below.
                    OpenFromRepositoryCommand.InvokeAndWait(context.CommandContext, path, dialog.LocalPath, RepositoryModel.Instance.CheckOutValue);
                }
                catch (CommandFailedException ex)
                {
                    // When GetRealException finds an ApplicationInterruptException inside the
                    // failure, the project is reset, the failure event is published, and the
                    // operation ends without rethrowing.
                    var appEx = ProjectUtility.GetRealException<ApplicationInterruptException>(ex);
                    if (appEx != null)
                    {
                        try
                        {
                            ResetCommand.InvokeAndWait(context.CommandContext);
                        }
                        finally
                        {
                            // The event sits in finally, so listeners hear of the failure even if
                            // the reset itself throws.
                            UIManager.Instance.EventManager.PublishAndWait(new ProjectRelatedEvent("ProjectOperationFailed"));
                        }
                        return;
                    }

                    var appExM = Message.Format("An attempt to open archived project has failed because files shown in Details may be in use by other program You must make sure these files are not currently in use before proceeding.");

                    // Other failures go first to the invalid-file handler with the in-use message,
                    // then to a conditional reset. Only when neither handles the failure is it
                    // rethrown, and the bare throw keeps the original stack trace.
                    if (!ProjectOperationUtility.InvalidFileExceptionHandler(ProjectUtility.GetRealException<InvalidFileOperationException>(ex), appExM, null))
                        if (!ProjectOperationUtility.ConditionalResetProject(context.CommandContext, ex))
                            throw;
                }
            }
            else
            {

                // we need to check local files first
                List<string> files = CheckLocalFiles(dialog.Files, context.CommandContext);

                // Downloads target the same repository-files directory that CheckLocalFiles used
                // to detect existing copies.
                var path = context.Project.FileManager.GetRepositoryFilesDirectory(true);

                // more than one file or 1 that is not a project archive or project, download the files


                foreach (var file in files)
                {
                    var localPath = Path.Combine(path, Path.GetFileName(file));
                    // Each remaining item is checked with checkModify false, so only download
                    // permission and the remote warning apply. An item that fails is skipped while
                    // the rest still download.
                    var obj = RepositoryModel.Instance.GetObject(file, true);
                    if (CheckRepositoryObject(obj, false))
                        DownloadFromRepositoryCommand.InvokeAndWait(context.CommandContext, file, path, RepositoryModel.Instance.CheckOutValue);
                }
            }
        }


        /// <summary>
        /// Checks for local files.
        /// </summary>
        /// <param name="files">The list of files from repository</param>
        /// <param name="context">The query context.</param>
        /// <returns>Files to download.</returns>
        private List<string> CheckLocalFiles(List<string> files, IQueryContext context)
        {
            // Splits the selection by whether a file or folder with the same name already sits in
            // the repository-files directory. Matching uses the file name alone, so A/x.txt and
            // B/x.txt map to the same local path.
            var existFiles = new List<string>();
            var downloadFiles = new List<string>();

            // A direct cast: a context that is not an IExecutionContext throws
            // InvalidCastException here.
            var path = ((Melmedex.Core.IExecutionContext)context).Project.FileManager.GetRepositoryFilesDirectory(true);

            foreach (var file in files)
            {
                var localPath = Path.Combine(path, Path.GetFileName(file));
                if (File.Exists(localPath) || Directory.Exists(localPath))
                {
                    existFiles.Add(localPath);
                }
                else
                {
                    downloadFiles.Add(file);
                }
            }

            // Existing items are only reported in a warning that lists their local paths. The rest
            // are still returned, so the caller downloads whatever is new. Empty input returns an
            // empty list and shows no dialog.
            if (existFiles.Count > 0)
            {
                var existFilesStr = new System.Text.StringBuilder();
                foreach (var f in existFiles)
                    existFilesStr.Append(f + "\n");

                var msg = Message.Format("The follow file(s) already exist and cannot be overwritten:\n\n") + existFilesStr.ToString() + "\n" +
                          Message.Format("Note: you can manually delete the existing file(s) and perform the download again. Once downloaded, update any component that may be referencing the file.");
                MessageDialog dialog = new MessageDialog(Core.Messaging.MessageType.Warning, Message.Format("Open from Repository"), msg);
                dialog.ShowDialog();
            }

            return downloadFiles;
        }

        /// <summary>
        /// Checks the repository file for viewer permissions.
        /// </summary>
        /// <param name="obj">The model object.</param>
        /// <param name="checkModify">Indicates whether to check modify permissions.</param>
        /// <returns>true if the file can be downloaded with proper permissions, false otherwise.</returns>
        internal static bool CheckRepositoryObject(ModelObject obj, bool checkModify)
        {
            // Returns true only when every check that applies passes or the user answers Yes to
            // each warning. Any exception, including one from GetViewPath, is shown in an error
            // dialog and yields false.
            try
            {
                string path = obj.GetViewPath();

                // Missing download permission is a hard stop that offers no option to continue.
                if (!Repository.HasEffectiveDownloadPermission(obj))
                {
                    new MessageDialog(Core.Messaging.MessageType.Error, Message.Format("Error"), Message.Format("Cannot open '{0}'. You do not have download permission.", path)).ShowDialog();
                    return false;
                }

                // A remote item can still be opened after the user confirms, and this warning runs
                // whether or not checkModify is set.
                bool remote = RepositoryModel.Instance.Repository.IsRemote(obj);
                if (remote)
                {
                    if (DialogResult.No == new MessageDialog(Core.Messaging.MessageType.Warning, Message.Format("Warning"),
                                                             Message.Format("Send changes will be disabled for '{0}'. It is located in a remote folder.\n\n" +
                                                                   "Do you wish to continue?", path), MessageDialogButtons.YesNo).ShowDialog())
                        return false;
                }

                // With checkModify false the caller only needs a downloadable copy, so modify,
                // check-out and lock state are not examined.
                if (!checkModify)
                    return true;

                bool modify = RepositoryModel.Instance.Repository.HasUserModifyPermission(obj);

                // Lacking modify permission only warns; answering Yes skips the check-out and lock
                // prompts below, because they sit under the modify test.
                if (!modify)
                {
                    if (DialogResult.No == new MessageDialog(Core.Messaging.MessageType.Warning, Message.Format("Warning"),
                                                             Message.Format("Send changes will be disabled for '{0}'. You do not have modify permission.\n\n" +
                                                                   "Do you wish to continue?", path),
                                                             MessageDialogButtons.YesNo).ShowDialog())
                        return false;
                }

                if (modify)
                {
                    // The same user name is compared with the current user in the lock branch and
                    // shown there as the lock holder.
                    string user = Repository.GetCheckedOutUserName(obj);

                    if (obj.IsUnderVersionControl())
                    {
                        // An item under version control with no checked-out user offers the
                        // check-out dialog, and No cancels. An item already checked out by the
                        // current user passes without a prompt.
                        if (string.IsNullOrEmpty(user))
                        {
                            if (DialogResult.No == new CheckOutDialog(CheckOutDialogType.CheckInCheckOut,
                                                                      Message.Format("Open from Repository"),
                                                                      Message.Format("{0} is under version control. If you check it out, no other user will be able to modify it.",
                                                                      path),
                                                                      Message.Format("Note: If you want to send changes, you need to check out the file.")).ShowDialog())
                                return false;
                        }
                        else if (user != RepositoryModel.Instance.User)
                        {
                            if (DialogResult.No == new MessageDialog(Core.Messaging.MessageType.Warning, Message.Format("Open from Repository"),
                                                                     Message.Format("{0} is currently checked out by user: {1}. Send changes will be disabled.\n\nDo you wish to continue?", path, user),
                                                                     MessageDialogButtons.YesNo).ShowDialog())
                                return false;
                        }
                    }
                    else if (Repository.IsLocked(obj) && user != RepositoryModel.Instance.User)
                    {
                        // For items not under version control, a lock held by another user only
                        // warns, and Yes still allows the open.
                        if (DialogResult.No == new MessageDialog(Core.Messaging.MessageType.Warning, Message.Format("Open from Repository"),
                                                                 Message.Format("{0} is currently locked by user: {1}. Send changes will be disabled.\n\nDo you wish to continue?", path, user),
                                                                 MessageDialogButtons.YesNo).ShowDialog())
                            return false;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // The error dialog shows only the exception message, and false tells callers to
                // skip the item.
                new Melmedex.UI.Dialogs.MessageDialog(Melmedex.Core.Messaging.MessageType.Error, Message.Format("Error"), ex.Message).ShowDialog();
                return false;
            }

            // Reached only when every check either passed or was confirmed by the user.
            return true;
        }

        /// <summary>
        /// Sets the state of the operation based on the current application state.
        /// </summary>
        /// <param name="context">The context.</param>
        public override void GuiItemCallBack(GuiInformationContext context)
        {
            // The item is always visible, and this callback never sets Enabled.
            context.Visible = true;
        }


        #endregion
    }
}
