using System;
using System.Collections.Generic;
using System.Threading;
using com.melmedex.ingress.client.api;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Messaging;
using Melmedex.UI;
using System.IO;
using Melmedex.EKM.Commands;

namespace Melmedex.EKM.Models
{
    /// <summary>
    /// This class is used to track events from EKM transfers.
    /// It can display a progress monitor if running in interactive mode,
    /// If not it still "locks" the thread so the command dont finish before the
    /// transfer is completed.
    /// </summary>
    public class FileTransferEventAdapter : TransferEventAdapter
    {
        /// <summary>
        /// The text to show in the progress monitor.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// The type of transfer happening.
        /// </summary>
        public FileTransferEventType Type { get; set; }

        /// <summary>
        /// The context used for the transfer. Required to check if transfer is using cache.
        /// </summary>
        public IFullContext Context { get; set; }

        /// <summary>
        /// The path in the repository
        /// </summary>
        public string RepositoryFilePath { get; set; }

        /// <summary>
        /// The local file paths
        /// </summary>
        public List<string> LocalFilePaths { get; private set; }

        /// <summary>
        /// The current cache id (if transfer is using cache)
        /// </summary>
        public string CacheId { get; set; }

        /// <summary>
        /// Returns true if the transfer is using a cache.
        /// </summary>
        public bool IsCacheTransfer
        {
            // An empty string counts as no cache.
            get { return !string.IsNullOrEmpty(this.CacheId); }
        }

        /// <summary>
        /// Returns true if the transfer is using a cache and caching is still in progress.
        /// </summary>
        public bool IsCacheTransferInProgress { get; private set; }

        /// <summary>
        /// Holds if the transfer has been locked.
        /// </summary>
        public AutoResetEvent Lock { get; private set; }

        protected FileTransferEventAdapter()
        {
            // Starts unsignalled, so a waiter blocks until a cancel, cache, complete or fail event
            // arrives. An AutoResetEvent releases one waiter and then resets.
            this.Lock = new AutoResetEvent(false);
            this.LocalFilePaths = new List<string>();
        }

        private ProgressMonitor _progressMonitor;
        private static FileTransferEventAdapter _instance;

        /// <summary>
        /// Gets the singleton instance.
        /// </summary>
        public static FileTransferEventAdapter Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new FileTransferEventAdapter();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Called when the transfer started.
        /// </summary>
        /// <param name="eventObj">The transfer event object.</param>
        public override void TransferStarted(TransferEvent eventObj)
        {
            // The monitor is created only here, so the other handlers return early when it is
            // null.
            if (!UIManager.IsRunningInteractively || this.Type == FileTransferEventType.None) return;

            try
            {
                this._progressMonitor = new ProgressMonitor();
                // The user cannot stop the transfer from the monitor.
                this._progressMonitor.CanAbort = false;
                this._progressMonitor.CanInterrupt = false;
                this._progressMonitor.TaskStatus = this.Message;
                this._progressMonitor.BeginTask(this.Message, 100, null);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Called when the transfer is canceled by the user.
        /// </summary>
        /// <param name="eventObj">The transfer event object.</param>
        public override void TransferCanceled(TransferEvent eventObj)
        {
            // Signalled before any early return, so a waiting command is released even when no
            // progress monitor exists.
            this.IsCacheTransferInProgress = false;
            this.Lock.Set();

            if (!UIManager.IsRunningInteractively || this.Type == FileTransferEventType.None) return;
            if (this._progressMonitor == null) return;

            try
            {
                this._progressMonitor.EndTask(null);
                // Cleared so that a later end event does not end the same task twice.
                this._progressMonitor = null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Called when the transfer has completed and the file has been cached.
        /// </summary>
        /// <param name="eventObj">The transfer event object.</param>
        public override void TransferCached(TransferEvent eventObj)
        {
            // Marks caching as still running while the waiting command is released.
            // TransferCompleted, TransferFailed or TransferCanceled clears this flag later.
            this.IsCacheTransferInProgress = true;

            this.Lock.Set();

            if (!UIManager.IsRunningInteractively || this.Type == FileTransferEventType.None) return;
            if (this._progressMonitor == null) return;

            try
            {
                this._progressMonitor.EndTask(null);
                this._progressMonitor = null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Called when the transfer has completed.
        /// </summary>
        /// <param name="eventObj">The transfer event object.</param>
        public override void TransferCompleted(TransferEvent eventObj)
        {
            this.IsCacheTransferInProgress = false;

            if (this.Type == FileTransferEventType.UploadProject)
            {
                SaveToRepositoryCommand.UpdateSettings(this.Context, this.RepositoryFilePath, true);
            }
            else if (this.Type == FileTransferEventType.UploadFiles)
            {
                foreach (var localFilePath in this.LocalFilePaths)
                {
                    // Joins the repository folder and the local file name with '/'. For example,
                    // "/proj/docs" and "C:\tmp\a.txt" give "/proj/docs/a.txt".
                    var repositoryFilePath = this.RepositoryFilePath + '/' + Path.GetFileName(localFilePath);

                    SaveToRepositoryCommand.UpdateSettings(this.Context, repositoryFilePath, false);
                }
            }

            // Signalled only after the upload settings are recorded, so a command waiting on Lock
            // resumes with the settings already in place. It is signalled before the interactive
            // check so that non-interactive callers are released too.
            this.Lock.Set();

            if (!UIManager.IsRunningInteractively || this.Type == FileTransferEventType.None) return;
            if (this._progressMonitor == null) return;

            try
            {
                this._progressMonitor.EndTask(null);
                this._progressMonitor = null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Called when the transfer has failed.
        /// </summary>
        /// <param name="eventObj">The transfer event object.</param>
        public override void TransferFailed(TransferEvent eventObj)
        {
            // Signalled first so a waiting command never stays blocked, even when no monitor was
            // shown. Failures are only reported below, in interactive sessions with a monitor.
            this.IsCacheTransferInProgress = false;
            this.Lock.Set();

            if (!UIManager.IsRunningInteractively || this.Type == FileTransferEventType.None) return;
            if (this._progressMonitor == null) return;

            try
            {
                this._progressMonitor.EndTask(null);
                this._progressMonitor = null;

                // Show the error message
                string message = eventObj.GetError().GetMessage();
                // Wraps the repository's error text so it is published as a warning.
                ProjectUtility.PublishException(new Exception(message), message, MessageType.Warning);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Called when the progress has been updated.
        /// </summary>
        /// <param name="eventObj">The transfer event object.</param>
        public override void TransferProgress(TransferEvent eventObj)
        {
            if (!UIManager.IsRunningInteractively || this.Type == FileTransferEventType.None) return;
            if (this._progressMonitor == null) return;

            try
            {
                int progress = eventObj.GetProgress();
                // The monitor is updated only on multiples of 10. For example, 37 is skipped and
                // 40 is shown, which gives at most 11 updates over the 0 to 100 range passed to
                // BeginTask.
                var round = progress % 10;
                if (round != 0) return;
                this._progressMonitor.UpdateTask(progress, null);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Called when metadata extraction has started.
        /// </summary>
        /// <param name="eventObj">The transfer event object.</param>
        public override void MetadataExtractionStarted(TransferEvent eventObj)
        {
        }

        /// <summary>
        /// Called when metadata extraction has ended.
        /// </summary>
        /// <param name="eventObj">The transfer event object.</param>
        public override void MetadataExtractionEnded(TransferEvent eventObj)
        {
            if (this.Type == FileTransferEventType.UploadProject)
            {
                // The settings object is reloaded only when it exists. Failures here are ignored
                // so the upload is unaffected.
                if (!RepositoryModel.Instance.Setting.Exist) return;

                try
                {
                    RepositoryModel.Instance.GetObject(RepositoryModel.Instance.Setting.FilePath, true);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Called when file has downloaded.
        /// </summary>
        /// <param name="eventObj">The transfer event objcet</param>
        public override void FileDownloaded(TransferEvent eventObj)
        {
            // Runs once per downloaded file and only for DownloadFiles. Exceptions here are not
            // caught.
            if(Type == FileTransferEventType.DownloadFiles)
            {
                var filePath = eventObj.GetLocalPath();
                var remote = eventObj.GetRemotePath();
                // The data prefix is stripped so that the path matches the repository's own file
                // paths.
                var repositoryPath = Repository.RemoveDataPrefix(remote);
                var lastWriteTime = eventObj.GetLastModified();

                var fileInfo = new RepositoryFileInfo(RepositoryModel.Instance.Server, RepositoryModel.Instance.Workspace, repositoryPath);
                var dataReference = CreateRepositoryFileEntityCommand.InvokeAndWait(Context, fileInfo, lastWriteTime, filePath);
                // The file is registered in the project only after its entity has been created.
                RegisterFileCommand.InvokeAndWait(Context, null, dataReference, null);
            }
            
        }
    }
}
