using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.EKM.Models;
using Melmedex.Core.Locale;
using com.melmedex.ingress.client.api;

namespace Melmedex.EKM.Commands
{
    /// <summary>
    /// Save archived project to EKM repository. The project 
    /// must be saved before calling this command. A warning will popup if not saved.
    /// </summary>
    /// <example>
    /// <para>
    /// The following example illustrates the saving of the specified archive to the specified EKM repository and updates the timestamp in the specified EKM record file. The additional
    /// arguments specify, in order:
    /// (1)  Whether to obtain exclusive control for the archive after successful EKM upload (GetExclusiveControl).
    /// (2)  Whether to place the uploaded archive under version control (PlaceUnderVersionControl).
    /// (3)  Whether to check out the archived project after uploaded to EKM and placing it under version control (Checkout).
    /// </para>
    /// <code>
    ///   EKM.UploadToRepository(ArchiveFilePath=r"C:\Users\anyuser\path_to_my_wbpz_file.wbpz",
    ///                          RepositoryFolderPath=r"\\path_to_my_EKM_repository",
    ///                          LocalRepositoryRecordFilePath=r"C:\Users\anyuser\path_to_local_repository_project_record_file\.ekmRepository.xml",
    ///                          GetExclusiveControl=True,
    ///                          PlaceUnderVersionControl=True,
    ///                          CheckOut=True,
    ///                          Comments="These are my comments for this update.")
    /// </code>
    /// </example>
    [Command("UploadToRepository", Exposure = ExposureLevel.External)]
    public class UploadToRepositoryCommand : UploadToRepositoryInvoker, ICommand
    {
        #region Parameters

        /// <summary>Local file path for the archived project file to be save to repository</summary>
        [Parameter(SpecType = typeof(ListSpec<string>))]
        public List<string> LocalFilePaths;

        /// <summary>Remote repository directory path for the archived file to be uploaded in the repository</summary>
        [Parameter(SpecType = typeof(DirectoryPathSpec))]
        public string RepositoryFolderPath;

        /// <summary>
        /// Optional flags default to false so a bare call only uploads, without locking,
        /// versioning, checking out or subscribing to alerts.
        /// </summary>
        [Parameter(IsOptional = true, Default = false)]
        public bool GetExclusiveControl;

        [Parameter(IsOptional = true, Default = false)]
        public bool PlaceUnderVersionControl;

        [Parameter(IsOptional = true, Default = false)]
        public bool CheckOut;

        [Parameter(IsOptional = true)]
        public string Description;

        /// <summary>
        /// Unlike the other flags, overwrite defaults to true, so an existing record with the same
        /// name is replaced unless the caller passes false.
        /// </summary>
        [Parameter(IsOptional = true, Default = true)]
        public bool Overwrite;

        [Parameter(IsOptional = true, Default = false)]
        public bool ModifyAlert;

        [Parameter(IsOptional = true, Default = false)]
        public bool DownloadAlert;

        [Parameter(IsOptional = true, Default = false)]
        public bool VersionControlAlert;

        [Parameter(IsOptional = true, Default = false)]
        public bool LifeCycleAlert;

        #endregion


        #region ICommand methods

        public void Execute(IFullContext context)
        {
            // Only null is rejected here; an empty list passes and is uploaded as zero files.
            if (LocalFilePaths == null)
            {
                throw new ArgumentNullException("LocalFilePaths", Message.Format("Null or empty repository folder path."));
            }
            // An empty folder path is rejected as well as null, because the path is later
            // normalised and resolved.
            if (string.IsNullOrEmpty(RepositoryFolderPath))
            {
                throw new ArgumentNullException("RepositoryFolderPath", Message.Format("Null or empty repository folder path."));
            }

            // Backslashes are turned into forward slashes, so "$\Batch" and "$/Batch" resolve to
            // the same repository folder.
            if (RepositoryFolderPath.Contains("\\"))
            {
                RepositoryFolderPath = RepositoryFolderPath.Replace("\\", "/");
            }

            // The adapter is a shared singleton, so every field is overwritten and the path list
            // cleared before refilling; otherwise paths from a previous upload would be reported
            // again.
            FileTransferEventAdapter.Instance.Message = Message.Format("Uploading {0} file(s) to repository", LocalFilePaths.Count);
            FileTransferEventAdapter.Instance.Type = FileTransferEventType.UploadFiles;
            FileTransferEventAdapter.Instance.RepositoryFilePath = RepositoryFolderPath;
            FileTransferEventAdapter.Instance.LocalFilePaths.Clear();
            FileTransferEventAdapter.Instance.LocalFilePaths.AddRange(LocalFilePaths);
            FileTransferEventAdapter.Instance.Context = context;

            // get the alert settings
            RepositoryAlertSetting alertSettings = new RepositoryAlertSetting();

            // Each alert flag maps to one subscription setting, and the combined value below is
            // passed to the upload as a single integer.
            alertSettings.SetReceiveModifiedAlerts(this.ModifyAlert);
            alertSettings.SetReceiveDownloadAlerts(this.DownloadAlert);
            alertSettings.SetReceiveVersionControlAlerts(this.VersionControlAlert);
            alertSettings.SetReceiveLifecycleAlerts(this.LifeCycleAlert);

            int alertValue = alertSettings.getSubscriptionValue();


            // The normalised path is resolved to the actual repository path before upload, while
            // the adapter keeps the path as the caller gave it.
            string uploadFolderPath = Repository.GetActualPath(RepositoryFolderPath);
            // The model is marked busy for the whole transfer, and the finally block clears it
            // even if Upload throws.
            RepositoryModel.Instance.Busy = true;
            try
            {
                string cacheId = RepositoryModel.Instance.Repository.DataManager.Upload(
                    LocalFilePaths,
                    uploadFolderPath,
                    FileTransferEventAdapter.Instance,
                    Overwrite,
                    GetExclusiveControl,
                    alertValue,
                    PlaceUnderVersionControl,
                    false,
                    string.Empty,
                    CheckOut,
                    null,
                    Description);

                // This waits at most 3000 ms for the adapter's signal; the return value is
                // ignored, so execution continues after a timeout as if the signal arrived.
                FileTransferEventAdapter.Instance.Lock.WaitOne(3000);
                // A null cache id is stored as an empty string so readers of the adapter never see
                // null.
                FileTransferEventAdapter.Instance.CacheId = string.IsNullOrEmpty(cacheId) ? string.Empty : cacheId;
            }
            finally
            {
                RepositoryModel.Instance.Busy = false;
            }
        }
        #endregion
    }
}
