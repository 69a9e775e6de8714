namespace Melmedex.EKM.Gui
{
    using Melmedex.Core;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.Events;
    using Melmedex.Core.FileManagement;
    using Melmedex.Core.FileManagement.Queries;
    using Melmedex.Core.Messaging;
    using Melmedex.Core.Persistence.Commands;
    using Melmedex.Core.Persistence.Queries;
    using Melmedex.Core.Locale;
    using Melmedex.EKM;
    using Melmedex.EKM.Dialogs;
    using Melmedex.EKM.Models;
    using Melmedex.EKM.Operations;
    using Melmedex.ProjectSchematic.Queries;
    using Melmedex.ProjectSchematic.View;
    using Melmedex.UI;
    using Melmedex.UI.Dialogs;
    using Melmedex.UI.Standard;
    using Melmedex.UI.Toolkit;
    using Melmedex.Utilities;
    using System;
    using System.Collections.Generic;
    using com.melmedex.ingress.client.api;
    using com.melmedex.ingress.connector.model;

    using System.Threading;
    using System.ComponentModel;
    /// <summary>
    /// Holds the EKM client utility methods.
    /// </summary>
    public static class GuiUtility
    {
        static MessageDialog _exclusiveControlDialog;
        static MessageDialog _releaseControlDialog;
        static MessageDialog _undoCheckoutDialog;
        static MessageDialog _removeVersionDialog;

        /// <summary>
        /// Show a modeless message dialog for checking out exclusive control.
        /// </summary>
        /// <returns>The dialog.</returns>
        public static MessageDialog GetExclusiveControlDialog()
        {
            // Each dialog is created on first use and then reused, so every caller shares one
            // instance for the life of the process.
            if (_exclusiveControlDialog == null)
                _exclusiveControlDialog = new MessageDialog(MessageType.Warning,
                                                            Message.Format("Get Exclusive Control"),
                                                            Message.Format("This action will allow you (and prevent others) to modify the project. Do you want to proceed?"),
                                                            MessageDialogButtons.YesNo);

            return _exclusiveControlDialog;
        }
         

        /// <summary>
        /// Show a modeless message dialog for undoing a checkout.
        /// </summary>
        /// <returns>The dialog.</returns>
        public static MessageDialog GetUndoCheckoutDialog()
        {
            if (_undoCheckoutDialog == null)
                _undoCheckoutDialog = new MessageDialog(MessageType.Warning,
                                                        Message.Format("Undo Checkout"),
                                                        Message.Format("Changes that you have made locally since checking out the project will not be checked in. Do you want to proceed?"),
                                                        MessageDialogButtons.YesNo);

            return _undoCheckoutDialog;
        }
        /// <summary>
        /// Show a modeless message dialog showing when EKM releases exclusive control.
        /// </summary>
        /// <returns>The dialog.</returns>
        public static MessageDialog GetReleaseExclusiveControlDialog()
        {
            if (_releaseControlDialog == null)
                _releaseControlDialog = new MessageDialog(MessageType.Warning,
                                                          Message.Format("Release Exclusive Control"),
                                                          Message.Format("This action will remove exclusive control from this project. Do you want to proceed?"),
                                                          MessageDialogButtons.YesNo);

            return _releaseControlDialog;
        }

        /// <summary>
        /// Show a modeless message dialog for removing from EKM version control.
        /// </summary>
        /// <returns>The dialog.</returns>
        public static MessageDialog GetRemoveFromVersionControlDialog()
        {
            if (_removeVersionDialog == null)
                _removeVersionDialog = new MessageDialog(MessageType.Warning,
                                                         Message.Format("Remove from Version Control"),
                                                         Message.Format("This action will remove this project from version control and old versions and history will be permanently discarded. Do you want to proceed?"),
                                                         MessageDialogButtons.YesNo);

            return _removeVersionDialog;
        }

        /// <summary>
        /// Check project has been saved.
        /// </summary>
        /// <param name="context">Current operation context.</param>
        internal static bool IsProjectSaved(GuiOperationContext context)
        {
            if (context == null || context.Project == null)
                return false;

            // A save is offered when the project has no file yet, has pending changes, or has
            // unsaved migration changes. Declining it stops the operation.
            bool saveNeeded = IsSaveNeededQuery.InvokeAndWait();
            if (context.Project.FileManager.GetProjectFile() == null || saveNeeded || context.Project.HasUnsavedMigrationChanges)
            {
                if (!ProjectOperationUtility.OfferToSaveBeforeProceeding(context))
                    return false;
            }

            string message;
            MessageDialog dialog;

            // Both project and scratch files must exist on disk. If either is missing, the user
            // has to resave before anything is sent.
            bool filesOnDisk = context.Project.FileManager.AreProjectFilesOnDisk(bProjectFiles: true,
                                                                                 bScratchFiles: true);

            if (filesOnDisk == false)
            {
                string projectFilePath = context.Project.FileManager.GetProjectFilePath();
                message = Message.Format("Project files problem detected: the project file {0} or project " +
                    "directory {1} does not exist. Please resave the project and try again.",
                    projectFilePath, Melmedex.Core.FileManagement.FileManager.GetProjectFilesDirectory(projectFilePath));

                dialog = new MessageDialog(MessageType.Error, message);
                dialog.ShowDialog();

                return false;
            }

            // scratch files are not derived and therefor normally cannot be repaired
            bool filesNeedRepair = context.Project.FileManager.AreProjectFilesOnDisk(false, false, true, context.CommandContext);
            if (!filesNeedRepair)
            {
                dialog = new MessageDialog(MessageType.Warning, null,
                             Message.Format("Some files in the project need repair. Do you want to save to repository anyway?"), null, MessageDialogButtons.YesNo);
                DialogResult result = dialog.ShowDialog();
                // Only an explicit No stops the operation. Any other result continues.
                if (result == DialogResult.No)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Opens ekm connection. 
        /// </summary>
        /// <param name="setting"></param>
        /// <param name="host"></param>
        internal static bool OpenConnection(RepositorySetting setting, Dialog host)
        {
            //Working outside IR environment like pyansys script or from test framework
            if (!string.IsNullOrEmpty(setting.Connection))
            {
                return OpenConnection(setting.Connection, host);
            }

            return OpenConnection(setting.Server, setting.Workspace, host);
        }

        /// <summary>
        /// Opens Ekm connection using server and workspace information.
        /// </summary>
        /// <param name="server"></param>
        /// <param name="workspace"></param>
        /// <param name="host"></param>
        internal static bool OpenConnection(string server, string workspace, Dialog host)
        {
            ConnectionDetails cd = ConnectionFactory.FindConnection(server, workspace);
            if (cd == null)
            {
                // The error dialog appears only in interactive sessions. Scripts get false and no
                // prompt.
                if (UIManager.IsRunningInteractively)
                    new MessageDialog(MessageType.Error, Message.Format("Connection Open Error"), Message.Format("Failed to find connection for: {0}", server), string.Empty)
                        .ShowDialog(host);
                return false;
            }
            return OpenConnection(cd.GetName(), host);
        }


        /// <summary>
        /// Sets up the connection details with the provided information.
        /// </summary>
        /// <param name="connectionName">Identifies the connection to be used.</param>
        /// <param name="hostDialog">Handle to parent window, if any.</param>
        internal static bool OpenConnection(string connectionName, Dialog hostDialog)
        {
            // An open connection is reused, so repeated calls do not prompt for sign-in again.
            if (RepositoryModel.Instance.IsConnectionOpen(connectionName))
                return true;

            // launch open connection on main windows's UI thread
            try
            {
                // The connection is opened on the main window's thread, because
                // OpenConnectionInternal changes the cursor and may show a login dialog. Invoke
                // blocks until it returns, and its boxed bool result is unboxed here.
                if (UIManager.Instance.MainWindow.Window.InvokeRequired)
                {
                    return (bool)UIManager.Instance.MainWindow.Window.Invoke(new OpenConnectionDelegate(OpenConnectionInternal), connectionName, hostDialog);
                }
                else
                {
                    return OpenConnectionInternal(connectionName, hostDialog);
                }
            }
            catch (Exception exception)
            {
                if (UIManager.IsRunningInteractively)
                    new MessageDialog(MessageType.Error, Message.Format("Connection Open Error"),
                                      Message.Format("Failed to open connection: {0}", connectionName),
                                      exception.FullExceptionTrace()).ShowDialog(hostDialog);
                return false;
            }
        } //OpenConnection();

        /// <summary>
        /// OpenConnectionInternal
        /// </summary>
        /// <param name="connectionName"></param>
        /// <param name="hostDialog"></param>
        /// <returns></returns>
        internal static bool OpenConnectionInternal(string connectionName, Dialog hostDialog)
        {
            Cursor.Current = Cursors.Wait;
            try
            {
                RepositoryModel.Instance.OpenConnection(connectionName);
            }
            catch (InvalidCredentialsException)
            {
                if (!UIManager.IsRunningInteractively)//Working outside IR environment like pyansys script or from test framework
                    return false;

                var cd = ConnectionFactory.GetConnectionDetails(connectionName);
                var warning = Message.Format("Please sign in again.");
                // The message changes when saved credentials were rejected, so the user knows the
                // stored password is the problem.
                if (cd.HasSavedCredentials())
                    warning = Message.Format("Invalid saved credentials. ") + warning;

                var login = new LoginDialog();
                login.SetConnectionName(connectionName);
                login.SetWaringMessage(warning);

                // Without a host dialog the login is shown over the main window when one exists.
                // See ShowDialog.
                var result = hostDialog != null
                    ? login.ShowDialog(hostDialog)
                    : ShowDialog(login);

                return result == DialogResult.Ok;
            }
            catch (Exception exception)
            {
                if (UIManager.IsRunningInteractively)
                    new MessageDialog(MessageType.Error, Message.Format("Connection Open Error"),
                                      Message.Format("Could not open connection: {0}", connectionName),
                                      exception.FullExceptionTrace()).ShowDialog(hostDialog);
                return false;
            }
            finally
            {
                // The wait cursor is reset on every path, including the early return when not
                // running interactively.
                Cursor.Current = Cursors.Default;
            }

            return true;
        }

        /// <summary>
        /// Send Changes to Repository based on Setting in Model
        /// This function could get called from a Script
        /// </summary>
        /// <param name="context"></param>
        internal static void SendChangesToRepository(GuiOperationContext context)
        {
            var model = RepositoryModel.Instance;
            var setting = model.Setting;
            if (!setting.Exist)
                return;

            var projectName = context.Project.FileManager.ProjectName;
            // A project that still has the default unsaved name is never sent.
            if (System.IO.Path.GetFileNameWithoutExtension(Melmedex.Core.FileManagement.FileManager.UnsavedProjectDefaultFileName) == projectName)
                return;

            if (!IsProjectSaved(context))
                return;

            if (!model.IsLocalProjectChanged(context.Project.FileManager.GetProjectFilePath()))
                return;

            // Nothing is sent while an update is running, to avoid sending a half-updated project.
            if (IsUpdateRunningQuery.InvokeAndWait())
                return;

            var projectFilePath = setting.FilePath;
            if (GuiUtility.OpenConnection(setting, null) == false)//Make sure the repository is connected
                return;

            // The project object is looked up again after ShowArchiveDialog, because a checkout
            // done through the operation above may have changed its state.
            var projectObj = Commands.CommandHelper.ThrowIfNotFound(projectFilePath, true);
            if (projectObj.IsUnderVersionControl())
            {
                // Declining the checkout cancels the send. Accepting it runs the checkout
                // operation before the file options are shown.
                if (projectObj.IsCheckedOut(RepositoryModel.Instance.User) == false)
                {
                    var checkOutAnswer = new MessageDialog(MessageType.Warning, Message.Format("Warning"), Message.Format("You do not have the current project checked out. Do you want to check it out now?"),
                        MessageDialogButtons.YesNo).ShowDialog();
                    if (checkOutAnswer == DialogResult.Yes)
                        UIManager.Instance.InvokeOperation(typeof(CheckOutOperation));
                    else
                        return;
                }
            }


            if (ShowArchiveDialog(context) != DialogResult.Ok)
                return;

            projectObj = Commands.SendChangesToRepositoryCommand.ThrowIfInvalid(projectFilePath, context.CommandContext);

            if (projectObj.IsUnderVersionControl())
            {
                if (DialogResult.Cancel == new CheckinOptionDialog().ShowDialog())
                    return;//check in with options dialog
            }
            else if (Repository.IsLocked(projectObj))
            {
                if (DialogResult.Cancel == new ReleaseExclusiveControlDialog().ShowDialog())
                    return;//pending changes mode
            }
            else
                RepositoryModel.Instance.Setting.ReleaseControl = false;//Always false if version control is off


            bool checkIn = false, keepCheckedOut = false;
            if (projectObj.IsUnderVersionControl())
            {
                // CheckInOption 0 sends without check-in. 1 checks in. 2 checks in and keeps the
                // project checked out. For example, option 2 gives checkIn = true and
                // keepCheckedOut = true. Outside version control both stay false whatever the
                // option is.
                if (setting.CheckInOption > 0)
                    checkIn = true;
                if (setting.CheckInOption == 2)
                    keepCheckedOut = true;
            }

            Commands.SendChangesToRepositoryCommand.InvokeAndWait(context.CommandContext, projectFilePath, setting.ResultFilesIncluded, setting.ExternalFilesIncluded,
                                            setting.UserFilesIncluded, setting.ReleaseControl, checkIn, keepCheckedOut, setting.Comments);

        }


        /// <summary>
        /// Gets the inner-most exception. 
        /// </summary>
        /// <typeparam name="T">Type of underlying exception (type with inner exceptions stripped off).</typeparam>
        /// <param name="exception">Exception to be interrogated.</param>
        /// <returns><c>dynamic type <see cref="T"/></c> or <c>null</c> if no underlying exception of type <see cref="T"/> is found.</returns>
        static internal T GetRealException<T>(Exception exception) where T : class
        {
            T castException = null;

            Exception traversableException = exception;

            //
            //  Get the real exception
            //
            while (traversableException != null)
            {
                // The exception and then each InnerException in turn is tested, and the first one
                // that matches T is returned. For example, for a wrapper whose inner exception is
                // T, the inner one is returned. When none matches, the result is null.
                castException = traversableException as T;
                if (castException != null)
                {
                    break;
                }

                traversableException = traversableException.InnerException;
            }

            return castException;
        }


        /// <summary>
        /// Reads a property under a read lock on the container. Returns default(T) for a null
        /// reference or on any failure, including a failed cast, and the failure is published as a
        /// warning.
        /// </summary>
        internal static T GetProperty<T>(DataReference dref, string name)
        {
            T result = default(T);

            if (dref == null)
                return result;

            try
            {
                var context = CurrentContext.AsQueryContext;
                using (context.ContainerReadLock(dref.Container))
                    result = (T)context.Project.GetProperty(dref, name);
            }
            catch (Exception ex)
            {
                PublishExceptionAsWarning(ex, ex.Message);
            }

            return result;
        }

        internal static void PublishExceptionAsWarning(Exception e, string message)
        {
            // Publishing happens on a pool thread so that PublishAndWait does not block the
            // caller. The caller therefore returns before the event is handled.
            ThreadPool.QueueUserWorkItem(target =>
            {
                EventManager.FrameworkInstance.PublishAndWait(new StandardExceptionEvent(MessageType.Warning, e, message));
            });
        }

        internal static DialogResult ShowMessageDialog(MessageType type, string title, string msg, MessageDialogButtons buttons)
        {
            // Calls itself again on the main window's thread, so the dialog is always created on
            // the UI thread.
            if (UIManager.Instance.MainWindow.Window.InvokeRequired)
            {
                return (DialogResult)UIManager.Instance.MainWindow.Window.Invoke(new ShowMessageDialogDelegate(ShowMessageDialog), type, title, msg, buttons);
            }
            else
            {
                return new MessageDialog(type, title, msg, buttons).ShowDialog();
            }
        }

        internal static DialogResult ShowArchiveDialog(GuiOperationContext context)
        {
            var dialog = new ArchiveDialog(context, Message.Format("File Options"),
                                           Message.Format("Select optional items to be included:"),
                                           Message.Format("&OK"));
            var result = dialog.ShowDialog();
            if (result == DialogResult.Ok)
            {
                // The archive options are copied into the repository settings only on Ok. On
                // cancel the earlier values stay in place for the send.
                RepositoryModel.Instance.Setting.UserFilesIncluded = ArchiveSettings.Instance.GetArchiveOption("UserFiles");
                RepositoryModel.Instance.Setting.ResultFilesIncluded = ArchiveSettings.Instance.GetArchiveOption("DPFiles");
                RepositoryModel.Instance.Setting.ExternalFilesIncluded = ArchiveSettings.Instance.GetArchiveOption("ExternalFiles");
            }

            return result;
        }

        internal delegate bool OpenConnectionDelegate(string connectionName, Dialog hostDialog);

        /// <summary>
        /// Validates the enterprise connection
        /// </summary>
        /// <returns></returns>
        internal static bool ValidateAndShowConnectionDialog()
        {
            List<string> nameList = ConnectionFactory.GetConnectionNames();
            // With no connections, the user is offered the creation wizard. Cancel stops here.
            if (nameList.Count == 0)//No connections available
            {
                if (ShowDialog(new CreateConnectionWizard()) == DialogResult.Cancel)
                    return false;
            }

            if (!RepositoryModel.Instance.IsConnectionOpen())
            {
                // With exactly one connection it is opened directly, with no connection chooser.
                if (nameList.Count == 1)
                {
                    if (!OpenConnection(nameList[0], null))
                    {
                        return false;
                    }
                }
                else
                {
                    ManageConnectionDialog.Instance.SetStandAloneMode(false);
                    if (
                       ManageConnectionDialog.Instance.ShowDialog() == DialogResult.Ok
                       &&
                       ShowDialog(new CreateConnectionWizard()) == DialogResult.Cancel)
                    {
                        return false;
                    }
                    // The chooser closes with Cancel both after opening a connection and when
                    // cancelled, so whether a connection is open is checked here.
                    if (!RepositoryModel.Instance.IsConnectionOpen())
                    {
                        return false;
                    }
                }
            }

            return true;
        }


        /// <summary>
        ///  Figure out if EKM project has been modified
        /// </summary>        
        internal static void GetProjectChangesFromRepository(IProtectedContext context)
        {
            var path = context.Project.FileManager.GetProjectFilePath();

            if (GuiUtility.OpenConnection(RepositoryModel.Instance.Setting, null) == false)//Make sure the repository is connected
                return;

            //Make sure the repository project exists and it is what we expect
            ModelObject repoObj = null;
            // Any failure while validating the repository project ends the fetch silently, with no
            // message.
            try
            {
                repoObj = Commands.GetChangesFromRepositoryCommand.ThrowIfInvalid(path, RepositoryModel.Instance.Setting.FilePath, RepositoryModel.Instance.Setting.RepositoryTime);
                if (OpenFromRepositoryOperation.CheckRepositoryObject(repoObj, true) == false)
                    return;
            }
            catch
            {
                return;
            }

            // The flag is set before the prompt, so it stays set even when the user cancels.
            RepositoryModel.Instance.RepositoryProjectChanged = true;
            DialogResult result;
            // The prompt is marshalled to the main window's thread when called from elsewhere.
            if (UIManager.Instance.MainWindow.Window.InvokeRequired)
            {
                result = (DialogResult)UIManager.Instance.MainWindow.Window.Invoke(new PromptGetChangesDialogDelegate(GetChangesFromEkmDialog.PromptGetChangesDialog), RepositoryModel.Instance.Setting.FilePath);
            }
            else
            {
                result = GetChangesFromEkmDialog.PromptGetChangesDialog(RepositoryModel.Instance.Setting.FilePath);
            }

            if (DialogResult.Cancel == result)
                return;

            var checkedOut = RepositoryModel.Instance.Setting.CheckedOut;
            Commands.GetChangesFromRepositoryCommand.InvokeAndWait(context, RepositoryModel.Instance.Setting.Backup, checkedOut);
        }

        /// <summary>
        /// Synchronize files between client project and repository.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="explictAction"></param>
        internal static void GetFilesChangesFromEkm(IProtectedContext context, bool explictAction)
        {
            // Returns at once when not interactive, because every later step can show a dialog.
            if (!UIManager.IsRunningInteractively)
                return;

            var files = GetRepositoryFilesQuery.InvokeAndWait(context);
            if (files.Count == 0)
                return;

            List<DataReference> outOfDateFiles;
            bool checkSuccessful = GetOutOfDateRepositoryFiles(context, files, out outOfDateFiles);

            //Nothing out of date. Show a message that States this.
            if (outOfDateFiles.Count == 0)
            {
                // The "up to date" message is shown only when every file could be checked. After a
                // partial failure the warnings already shown are the only feedback.
                if (checkSuccessful)
                    ShowMessageDialog(MessageType.Info, null, Message.Format("All files imported from the repository are up to date."), MessageDialogButtons.OK);

                return;
            }


            // Nothing is updated when the user selects no files or the selection returns null.
            var selected = RefreshRepositoryFilesDialog.SelectFilesToRefresh(outOfDateFiles, explictAction);
            if (selected == null || selected.Count == 0)
                return;

            Commands.UpdateFilesFromRepositoryCommand.InvokeAndWait(context, selected);
        }

        /// <summary>
        /// Returns a list of files that have changed in the repository.
        /// Returns true if the check is successful, i.e. no files could not be checked because of errors.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="repofiles"></param>
        /// <param name="changed"></param>
        /// <returns></returns>
        internal static bool GetOutOfDateRepositoryFiles(IProtectedContext context, DataReferenceSet repofiles, out List<DataReference> changed)
        {
            changed = new List<DataReference>();

            // An empty or null set returns false with an empty list, so the caller shows no "up to
            // date" message.
            if (repofiles == null || repofiles.Count < 1)
                return false;


            // The property reads and the repository calls happen in two passes, so every local
            // property is collected before any dialog or connection prompt is shown.
            var files = new List<DataReference>();
            var fileInfo = new Dictionary<DataReference, RepositoryFile>();

            //Scan through all repo files
            foreach (var dref in repofiles)
            {
                var model = new RepositoryFile();

                var props = GetFileEntityPropertiesQuery.InvokeAndWait(context, dref);
                object obj;
                if (props.TryGetValue("LastModifiedTime", out obj))
                {
                    var lmt = (DateTime)obj;
                    // Universal time is used so the stored value does not depend on the local time
                    // zone when it is compared with the repository date later.
                    model.ModifiedTime = lmt.ToUniversalTime().ToString();
                }
                if (props.TryGetValue("LocalLocation", out obj))
                {
                    string localLocation = (string)obj;
                    // An empty path or a local copy that no longer exists gets DateTime.MinValue
                    // as its time, so it never matches a repository date and is always reported as
                    // out of date.
                    if (String.IsNullOrEmpty(localLocation) || !System.IO.File.Exists(localLocation))//mark as out of date in case the file does not exist
                        model.ModifiedTime = DateTime.MinValue.ToUniversalTime().ToString();
                }

                var info = RepositoryFileSourceEntity.GetRepositoryFileInfo(context, dref);
                if (info != null)
                {
                    model.Server = info.Server;
                    model.Workspace = info.Workspace;
                    model.RepositoryPath = info.FilePath;
                }

                fileInfo[dref] = model;
                files.Add(dref);
            }

            bool success = true;
            foreach (var dref in files)
            {
                RepositoryFile model;
                if (fileInfo.TryGetValue(dref, out model))
                {
                    try
                    {
                        // When the project itself is tied to a repository, a file from another
                        // server or workspace is skipped with a warning and is not reported as
                        // changed. This does not clear the success flag.
                        if (RepositoryModel.Instance.Setting.Exist)//If part of project we need to check that repository is the same as project
                        {
                            if (model.Server != RepositoryModel.Instance.Setting.Server || model.Workspace != RepositoryModel.Instance.Setting.Workspace)
                            {
                                new MessageDialog(MessageType.Warning, Message.Format("Repository Check Warning"),
                                                  Message.Format("Failed to refresh {0}.  Project is in a different repository.", model.RepositoryPath), string.Empty).ShowDialog();
                                continue;
                            }
                        }

                        //Only check connection itself. Workspace should not matter
                        if (!RepositoryModel.Instance.IsConnectionOpen(model.Server) && !OpenConnection(model.Server, model.Workspace, null))
                        {
                            new MessageDialog(MessageType.Warning, Message.Format("Repository Check Warning"),
                                              Message.Format("Failed to refresh {0}.  Could not connect to repository.", model.RepositoryPath), string.Empty).ShowDialog();
                            continue;
                        }

                        var laststoreddate = RepositoryModel.Instance.Repository.GetLastModifiedDate(model.RepositoryPath);
                        // The repository date is converted to universal time and compared as text
                        // with the ModifiedTime string built in the scan loop, so both sides must
                        // be produced the same way. Any difference, including the
                        // DateTime.MinValue marker set for a missing local file, puts the file in
                        // the changed list.
                        if (laststoreddate.ToUniversalTime().ToString() != model.ModifiedTime)
                        {
                            changed.Add(dref);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Only an exception clears the success flag. Files skipped for a different
                        // repository or a failed connection still count as checked.
                        success = false;
                        new MessageDialog(MessageType.Warning, Message.Format("Repository Check Warning"),
                                          Message.Format("The version status of file {0} could not be checked from the repository.", model.RepositoryPath), ex.Message).ShowDialog();
                    }
                }
            }

            return success;
        }

        internal static void ShowDisconnectedMessage()
        {
            new MessageDialog(MessageType.Error, Message.Format("Error"), Message.Format("Repository session timed out. Please close the connection and reconnect.")).ShowDialog();
        }

        /// <summary>
        /// Invokes the action synchronously only if necessary (i.e. if the calling thread is not
        /// the thread that the object was created on). This is a convenience override that wraps
        /// the provided action in a function with a dummy return value.
        /// </summary>
        /// <typeparam name="T">
        /// The type of object that is invoking this method.
        /// </typeparam>
        /// <param name="obj">
        /// The object on which the method is being called. 
        /// </param>
        /// <param name="f">
        /// The action to run.
        /// </param>
        public static void InvokeIfRequired<T>(this T obj, Action f)
            where T : ISynchronizeInvoke
        {
            // Wraps the action in a function that returns a dummy value, so a single
            // implementation handles both overloads.
            InvokeIfRequired(obj, () =>
            {
                f();
                return false;
            });
        }

        /// <summary>
        /// Invokes the action synchronously only if necessary (i.e. if the calling thread is not
        /// the thread that the object was created on).
        /// </summary>
        /// <typeparam name="T">
        /// The type of object that is invoking this method.
        /// </typeparam>
        /// <typeparam name="TRet">
        /// The type of object that is returned.
        /// </typeparam>
        /// <param name="obj">
        /// The object on which the method is being called. 
        /// </param>
        /// <param name="f">
        /// The action to run.
        /// </param>
        public static TRet InvokeIfRequired<T, TRet>(this T obj, Func<TRet> f)
            where T : ISynchronizeInvoke
        {
            if (obj.InvokeRequired)
            {
                // Invoke blocks until the function finishes on the owning thread. Its result is
                // cast back to TRet.
                return (TRet)obj.Invoke(f, new object[0]);
            }
            else
            {
                return f();
            }
        }

        /// <summary>
        /// Abstracts away and exposes control of showing the dialog. E.g. RM server,
        /// where a parent dialog host must be specified and therefore can not be
        /// abstracted away by dialog.ShowDialog() interface.
        /// </summary>
        /// <param name="dialog"></param>
        /// <returns>Ok or Cancel.</returns>
        public static DialogResult ShowDialog(UI.Toolkit.Dialog dialog)
        {
            // When there is no main window, for example in a script or test run, the dialog is
            // shown without an owner.
            if (UIManager.Instance == null
                || UIManager.Instance.MainWindow == null
                || UIManager.Instance.MainWindow.Window == null)
            {
                return dialog.ShowDialog();
            }

            return dialog.ShowDialog(UIManager.Instance.MainWindow.Window);
        }

        internal delegate Melmedex.UI.Toolkit.DialogResult PromptGetChangesDialogDelegate(string repositoryProject);
       
        private delegate DialogResult ShowMessageDialogDelegate(MessageType type, string title, string msg, MessageDialogButtons buttons);
    }
}
