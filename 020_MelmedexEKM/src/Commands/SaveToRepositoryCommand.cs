using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Persistence;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Messaging;

using Melmedex.Core.Locale;
using Melmedex.EKM.Models;

namespace Melmedex.EKM.Commands
{
  /// <summary>
  ///  Save archived project to EKM repository. The project 
  ///  must be saved before calling this command. A warning will popup if not saved.
  /// </summary>
  /// <example>
  /// <para>
  /// The following example illustrates the saving of an archive to an EKM Repository.
  /// It will save the specified archived project to the specified EKM repository, placing
  /// it under source control, and checking it out to my local machine.
  /// </para>
  /// <code>
  ///   EKM.SaveToRepository(RepositoryFolderPath=r"\\path_to_EKM_repository",
  ///                        IncludeResultFiles=True,
  ///                        IncludeExternalFiles=True,
  ///                        GetExclusiveControle=False,
  ///                        PlaceUnderVersionControl=False,
  ///                        CheckOut=False,
  ///                        Description="My Sample EKM Project Save")
  /// </code>
  /// </example>
  [Command("SaveToRepository", Exposure = ExposureLevel.Public)]
  public partial class SaveToRepositoryCommand
  {
    /// <summary>
    /// Remote repository directory path for the archived file to be uploaded in the repository
    /// </summary>
    [Parameter(SpecType = typeof(DirectoryPathSpec))]
    public string RepositoryFolderPath;

    /// <summary>
    /// Include result files
    /// </summary>
    [Parameter(IsOptional = true, Default = true)]
    public bool IncludeResultFiles;

    /// <summary>
    /// Include result files
    /// </summary>
    [Parameter(IsOptional = true, Default = true)]
    public bool IncludeExternalFiles;

    /// <summary>
    /// Include user files
    /// </summary>
    [Parameter(IsOptional = true, Default = true)]
    public bool IncludeUserFiles;

    /// <summary>
    /// Access Control
    /// </summary>
    [Parameter(IsOptional = true, Default = false)]
    public bool GetExclusiveControl;

    /// <summary>
    /// Access Control
    /// </summary>
    [Parameter(IsOptional = true, Default = false)]
    public bool PlaceUnderVersionControl;

    /// <summary>
    /// Check out if placing under version control
    /// </summary>
    [Parameter(IsOptional = true, Default = false)]
    public bool CheckOut;

    /// <summary>
    /// Whether to include files imported to the project from external locations.
    /// </summary>
    [Parameter(IsOptional = true)]
    public string Description;

    #region Repository Alert Subscriptions

    /// <summary>
    /// Indicate if user should be alerted if file is modified
    /// </summary>
    [Parameter(IsOptional = true, Default = false)]
    public bool ModifyAlert;

    /// <summary>
    /// Indicate if user should be alerted if file is downloaded
    /// </summary>
    [Parameter(IsOptional = true, Default = false)]
    public bool DownloadAlert;

    /// <summary>
    /// Indicate if user should be alerted if file changes version control
    /// </summary>
    [Parameter(IsOptional = true, Default = false)]
    public bool VersionControlAlert;

    /// <summary>
    /// Indicate if user should be alerted if file changes life cycle
    /// </summary>
    [Parameter(IsOptional = true, Default = false)]
    public bool LifeCycleAlert;

    #endregion

    /// <summary>
    /// User Implementation of Execute function.
    /// </summary>
    /// <param name="context">The command context</param>
    public void Execute(IFullContext context)
    {
      // An empty path is rejected before the separators are normalized, because Replace and
      // GetActualPath would otherwise get nothing usable.
      if (string.IsNullOrEmpty(RepositoryFolderPath))
      {
        throw new ArgumentNullException("RepositoryFolderPath", Message.Format("Null or empty repository folder path."));
      }

      //\EKM\<user_name>\<workspace>\<project>;
      if (RepositoryFolderPath.Contains("\\"))
      {
        RepositoryFolderPath = RepositoryFolderPath.Replace("\\", "/");
      }
      string remoteFolder = Repository.GetActualPath(RepositoryFolderPath);
      string projectFile = context.Project.FileManager.ProjectName;
      CheckArguments(remoteFolder, projectFile);

      // Do not save to repository if a result file is not native to the repository
      // We do not want to save imported files, bacause that can create dependency issues.
      if (DoesImportedRepositoryFilesDiffer(context, RepositoryModel.Instance.Server, RepositoryModel.Instance.Workspace))
      {
        // This is published as a warning and the method returns without throwing, so the caller
        // sees the command finish normally with nothing uploaded.
        ProjectUtility.PublishException(new InvalidOperationException(Message.Format("Project contains an imported file from a different repository")),
                                                           Message.Format("Upload to repository failed."), MessageType.Warning);
        return;
      }

      string localProjectPath = context.Project.FileManager.GetProjectFilePath();            
      // The archive name comes from the local project file path, while CheckArguments builds its
      // existence check from FileManager.ProjectName; the two checks only agree when those names
      // match.
      string remoteFile = remoteFolder + "/" + Path.GetFileNameWithoutExtension(localProjectPath) +
                                             FileTypesContainer.ProjectArchive_FileType_Extension;

      // We set Setting Properties before downloading results file to prevent
      // event FileChanged is triggered by RepositoryProjectChanged set to True
      RepositoryModel.Instance.Setting.FilePath = remoteFile;
      // These settings are assigned and saved before the snapshot and upload start, so the
      // file-changed handling tied to RepositoryProjectChanged sees the new repository location
      // instead of the old one.
      RepositoryModel.Instance.Setting.Connection = RepositoryModel.Instance.ConnectionName;
      RepositoryModel.Instance.Setting.Server = RepositoryModel.Instance.Server;
      RepositoryModel.Instance.Setting.Workspace = RepositoryModel.Instance.Workspace;
      RepositoryModel.Instance.Setting.LocalTime = File.GetLastWriteTimeUtc(localProjectPath);
      RepositoryModel.Instance.Setting.Save(RepositorySetting.GetFileName(localProjectPath));
      ProjectUtility.GenerateEkmMetaData(context);
      // ReleaseControl is cleared after the save above, so the saved settings file keeps its
      // earlier value while UpdateSettings reads false from memory and skips the unlock for this
      // upload.
      RepositoryModel.Instance.Setting.ReleaseControl = false;
      RepositoryModel.Instance.Setting.LocalProjectPath = localProjectPath;
      // The archive goes to Upload as a stream handler with spoolToDisk false, so the upload runs
      // inside the snapshot call, not after Execute returns.
      ProjectSnapshotHandler.DoSnapshot(
        context: context,
        chosenDesignPoints: null,
        includeUserFiles: IncludeUserFiles,
        includeResultFiles: IncludeResultFiles,
        includeExternalFiles: IncludeExternalFiles,
        outputToDiskHandler: null,
        projectArchiveStreamOutputHandler: Upload,
        projectPassword: string.Empty,
        spoolToDisk: false,
        designPointArchiveHelper: null);
    }

    internal static void UpdateSettings(IFullContext context, string remoteFile, bool isProject)
    {
      // Callers may pass the project file path; it is mapped to the archive extension so the
      // lookup finds the uploaded archive.
      if (Path.GetExtension(remoteFile) == FileTypesContainer.Project_FileType_Extension)
      {
        remoteFile = Path.ChangeExtension(remoteFile, FileTypesContainer.ProjectArchive_FileType_Extension);
      }
      string remoteFolder = Path.GetDirectoryName(remoteFile).Replace("\\", "/");

      // Update RepositorySettings
      var obj = RepositoryModel.Instance.GetObject(remoteFile, downloadFromServer: true);
      if (obj == null)
      {
        ProjectUtility.PublishException(new NullReferenceException(Message.Format("{0} was not found on repository", remoteFile)),
                                                           Message.Format("Upload to repository failed."), MessageType.Warning);
        return;
      }
      // The unlock runs only when all three hold: the flag is set, the file is locked, and the
      // lock holder is the current user. A lock held by someone else is left in place.
      if (RepositoryModel.Instance.Setting.ReleaseControl && Repository.IsLocked(obj) && Repository.GetCheckedOutUserName(obj) == RepositoryModel.Instance.User)
      {
        // Unlock if file is locked by the current user and flag is ON.
        UnlockCommand.InvokeAndWait(context, remoteFile);
      }

      // Refresh RepositoryFolder
      RepositoryModel.Instance.Repository.RefreshFolderItems(remoteFolder);

      // Both timestamps are written so that later comparisons against the server time and the
      // local write time find no difference and the project is not reopened.
      if (isProject)
      {
        // Update RepositorySetting's RepositoryTime
        // We set the setting properties, then EKMLoader will open from the same path.
        // The file explorer "Project" folder doesn't need to be refreshed
        // since we entered through the ProjectFilePath property of file manager through LoadAction.
        RepositoryModel.Instance.RepositoryProjectChanged = false;
        // The server time is stored in UTC to match LocalTime, which also comes from a UTC call.
        RepositoryModel.Instance.Setting.RepositoryTime = RepositoryModel.Instance.Repository.GetLastModifiedDate(obj).ToUniversalTime();
        // Local *.prj time stamp is not changed.
        // Need to use the file.LastWriteTime, otherwise end up opening again due to change in timestamp
        string localProjectPath = RepositoryModel.Instance.Setting.LocalProjectPath;
        RepositoryModel.Instance.Setting.LocalTime = File.GetLastWriteTimeUtc(localProjectPath);
        RepositoryModel.Instance.Setting.Save(RepositorySetting.GetFileName(localProjectPath));
      }
    }

    private void Upload(IFullContext context, IEnumerable<string> skippedFiles)
    {
      // The remote path and archive name are rebuilt here rather than passed in, because the
      // snapshot handler calls this with only the context and the skipped files; they match what
      // Execute stored in the setting as long as RepositoryFolderPath is not changed in between.
      string remoteFolder = Repository.GetActualPath(RepositoryFolderPath);
      string localProjectPath = context.Project.FileManager.GetProjectFilePath();
      string remoteFile = remoteFolder + "/" + Path.GetFileNameWithoutExtension(localProjectPath) +
                                             FileTypesContainer.ProjectArchive_FileType_Extension;

      // Upload wb_projcachedir\<user>_archived_project.wbpz and the other cached files to repository

      FileTransferEventAdapter.Instance.Message = Message.Format("Uploading {0} to repository", context.Project.FileManager.ProjectName);
      FileTransferEventAdapter.Instance.Type = FileTransferEventType.UploadProject;
      FileTransferEventAdapter.Instance.RepositoryFilePath = remoteFile;
      FileTransferEventAdapter.Instance.Context = context;
      RepositoryModel.Instance.Repository.CreateCompletePath(remoteFolder);

      // Only the project file is listed; other content reaches the server through the snapshot,
      // and skippedFileNames excludes folders from it.
      var filesList = new List<string>(new string[] { localProjectPath }); // only one file, no need for AllProjectMetaData
      var skippedFileNames = new List<string>(skippedFiles);
      if (!IncludeUserFiles)
      {
        // Leaving out user files is done by adding their directory to the skip list, not by
        // dropping entries from filesList.
        skippedFileNames.Add(context.Project.FileManager.GetUserFilesDirectoryPath());
      }

      var alertSetting = new RepositoryAlertSetting();
      alertSetting.SetReceiveModifiedAlerts(ModifyAlert);
      alertSetting.SetReceiveDownloadAlerts(DownloadAlert);
      alertSetting.SetReceiveVersionControlAlerts(VersionControlAlert);
      alertSetting.SetReceiveLifecycleAlerts(LifeCycleAlert);
      var subscription = alertSetting.getSubscriptionValue();

      // Busy stays set for the whole transfer and the finally block clears it even when the upload
      // throws.
      RepositoryModel.Instance.Busy = true;
      try
      {
        var cacheID = RepositoryModel.Instance.Repository.DataManager.Upload(
                          filesList,              // fileNames
                          remoteFolder,          // remote directory to upload model
                          FileTransferEventAdapter.Instance, // listener
                          true,//overwrite
                          GetExclusiveControl,// lock modelToUpload
                          subscription, //notify upon subscribed events 
                          PlaceUnderVersionControl, // place under version control
                          false,  // initial version control check in? don't do it at server
                          string.Empty,     //ModelMetadata
                          CheckOut,//check out
                          skippedFileNames,//Skip these folders
                          Description); //comment

        // A null id from the server is stored as an empty string, so readers of CacheId never see
        // null.
        FileTransferEventAdapter.Instance.CacheId = string.IsNullOrEmpty(cacheID) ? string.Empty : cacheID;
      }
      finally
      {
        RepositoryModel.Instance.Busy = false;
      }
    }

    public bool IsFolderValid(com.melmedex.ingress.connector.model.ModelObject obj, out string error)
    {
      error = string.Empty;
      if (obj == null)
      {
        error = Message.Format("{0} no longer exists in the repository.", "The folder");
        return false;
      }
      // Checks run from cheapest to most specific, and the first failure sets error and returns
      // false, so only one reason is reported.
      if (RepositoryModel.Instance.Repository.IsRemote(obj))
      {
        error = Message.Format("{0} is a remote folder.", obj.GetViewPath());
        return false;
      }
      if (RepositoryModel.Instance.Repository.HasUserCreatePermission(obj) == false)
      {
        error = Message.Format("No create permission for {0}.", obj.GetViewPath());
        return false;
      }

      // The checked-out user name is read once and used both for the version-controlled case and
      // for the lock case.
      var checkedUser = Repository.GetCheckedOutUserName(obj);
      if (obj.IsUnderVersionControl())
      {
        // A version-controlled folder has to be checked out, and checked out by the current user;
        // one that nobody has checked out is rejected as well.
        if (String.IsNullOrEmpty(checkedUser))
        {
          error = Message.Format("{0} is not checked out to current user.", obj.GetViewPath());
          return false;
        }
        if (checkedUser != RepositoryModel.Instance.User)
        {
          error = Message.Format("{0} is checked out by {1}.", obj.GetViewPath(), checkedUser);
          return false;
        }
      }
      else
      {
        // Without version control, only a lock held by another user blocks the save; an unlocked
        // folder passes.
        if (Repository.IsLocked(obj) && checkedUser != RepositoryModel.Instance.User)
        {
          error = Message.Format("{0} is locked by {1}.", obj.GetViewPath(), checkedUser);
          return false;
        }
      }

      return true;
    }

    public void CheckArguments(string remoteFolder, string projectFile)
    {
      // If connection not open (i.e. not a silent action but via script) then open connection to proper connection
      if (!RepositoryModel.Instance.IsConnectionOpen())
      {
        // The connection is reopened by the stored connection name; if it is still closed
        // afterwards, the command stops with an exception.
        RepositoryModel.Instance.OpenConnection(RepositoryModel.Instance.ConnectionName);
        if (!RepositoryModel.Instance.IsConnectionOpen())
        {
          // must have failed with repository down - We know a connnection had been open prior to this because "RepositoryCommand" is enabled
          throw new InvalidOperationException(Message.Format("The connection to repository is lost and save to repository cannot proceed."));
        }
      }

      // Check remote destination folder
      var folder = RepositoryModel.Instance.GetObject(remoteFolder, downloadFromServer: true);
      string error = string.Empty;
      if (IsFolderValid(folder, out error) == false)
      {
        throw new InvalidOperationException(error);
      }

      // Check project file path
      if (string.IsNullOrEmpty(projectFile))
      {
        throw new InvalidDataException(Message.Format("Empty project name."));
      }
      string remoteFile = remoteFolder + "/" + projectFile +
                                             FileTypesContainer.ProjectArchive_FileType_Extension;
      // An existing archive makes the command fail, even though Upload later passes overwrite as
      // true; this check is what keeps existing copies from being replaced.
      if (RepositoryModel.Instance.Repository.DoesFileExist(remoteFile))
      {
        string msg = Message.Format("The project {0} already exists in the repository. It cannot be overwritten.", remoteFile);
        throw new InvalidOperationException(msg);
      }
    }

    // We cannot save a project with an imported file that is from a different repository.
    // For instance, if we open the saved repository project from ProductA and then try to save it to ProductB,
    // we are having the problem since the cached file has been imported to the project, and the file tracking
    // does not have the server and workspace data.
    internal bool DoesImportedRepositoryFilesDiffer(IFullContext context, string server, string workspace)
    {
      // Check RepositoryFileSource
      DataReferenceSet importedFiles = Core.FileManagement.Queries.GetRepositoryFilesQuery.InvokeAndWait(context);
      foreach (DataReference dataRef in importedFiles)
      {
        RepositoryFileInfo info = RepositoryFileSourceEntity.GetRepositoryFileInfo(context, dataRef);
        // Each imported file must match both server and workspace; the first mismatch ends the
        // loop. With no imported files the result is false.
        if (info.Server != server || info.Workspace != workspace)
        {
          return true;
        }
      }
      return false;
    }
  }
}
