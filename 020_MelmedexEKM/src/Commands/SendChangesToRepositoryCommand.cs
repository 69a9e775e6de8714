using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using com.melmedex.ingress.connector.model;
using Melmedex.EKM.Models;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Queries;
using System.Security.Cryptography;
using System.IO;
using Melmedex.Core.Locale;
using Melmedex.Core.DataSpecs;

namespace Melmedex.EKM.Commands
{
    /// <summary>
    /// Save archived project to EKM repository. The project 
    /// must be saved before calling this command. A warning will popup if not saved.
    /// </summary>
    /// <example>
    /// <para>
    /// The following example illustrates the sending of project changes to an EKM repository.
    /// The specified archived project will be sent to the specified EKM Repository.  The additional
    /// arguments specify, in order:
    /// (1)  Whether a new EKM project version will be assigned (InExiting).
    /// (2)  Source control behavior (CheckinOption : a value greater than zero will issue a checkin.  A value of 2 will check out the project after a successful checkin.).
    /// (3)  Whether to release the exclusive control (lock) upon successful project submission (ReleaseExclusiveControl).
    /// </para>
    /// <code>
    ///   EKM.SendChangesToRepository(RepositoryPath=r"\\path_to_my_EKM_repository",
    ///                               InExiting=True,
    ///                               CheckinOption=0,
    ///                               ReleaseExclusiveControl=False,
    ///                               Comments="These are my comments for my changes")
    /// </code>
    /// </example>
    [CommandAttribute("SendChangesToRepository", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Batch)]
    public partial class SendChangesToRepositoryCommand : SendChangesToRepositoryInvoker, ICommand
    {
        /// <summary>
        /// Remote repository directory path for the project to be sent into repository
        /// </summary>
        [Parameter(SpecType = typeof(FilePathSpec))]
        public String RepositoryPath;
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
        /// Release exclusive control after update if applicable
        /// </summary>
        [Parameter(IsOptional = true, Default = false)]
        public bool ReleaseExclusiveControl;

        /// <summary>
        /// Checkin option if applicable
        /// </summary>
        [Parameter(IsOptional = true, Default = false)]
        public bool Checkin;

        /// <summary>
        /// CheckOut option if applicable
        /// </summary>
        [Parameter(IsOptional = true, Default = false)]
        public bool CheckOut;

        /// <summary>
        /// Comments
        /// </summary>
        [Parameter(IsOptional = true)]
        public string Comments;

        public void Execute(IFullContext context)
        {
            CommandHelper.ThrowIfEmpty(this.RepositoryPath, "Repository Path");
            // The normalized path is written back to the field because Upload resolves
            // RepositoryPath again later.
            this.RepositoryPath = CommandHelper.ReplaceBackslash(this.RepositoryPath);
            string repoPath = Repository.GetActualPath(this.RepositoryPath);

            ThrowIfInvalid(repoPath, context);
            // Get local project file name
            string localProjectFileName = context.Project.FileManager.GetProjectFilePath();

            // These settings are stored on the shared RepositoryModel before the snapshot starts,
            // so they are in place when the upload callback runs.
            RepositoryModel.Instance.Setting.ReleaseControl = this.ReleaseExclusiveControl;
            RepositoryModel.Instance.Setting.LocalProjectPath = localProjectFileName;
            ProjectSnapshotHandler.DoSnapshot(context, null, this.IncludeUserFiles, this.IncludeResultFiles,
                this.IncludeExternalFiles, null, Upload);
        }

        /// <summary>
        /// Snapshot callback: runs after DoSnapshot, so it re-reads the project path and resolves
        /// the repository path again instead of relying on locals from Execute.
        /// </summary>
        void Upload(IFullContext context, IEnumerable<string> skippedFiles)
        {
            string localProjectFileName = context.Project.FileManager.GetProjectFilePath();
            string repoPath = Repository.GetActualPath(RepositoryPath);

            // Files skipped by the snapshot are copied so the user files directory can be appended
            // without changing the caller's sequence.
            List<string> excludeFiles = new List<string>(skippedFiles);
            if (!IncludeUserFiles)
                excludeFiles.Add(context.Project.FileManager.GetUserFilesDirectoryPath());
            // The shared transfer adapter is filled in before SendChanges because the same
            // instance is passed as its progress listener.
            FileTransferEventAdapter.Instance.Message
                = Message.Format("Uploading {0} to repository", context.Project.FileManager.ProjectName);
            FileTransferEventAdapter.Instance.RepositoryFilePath = RepositoryPath;
            FileTransferEventAdapter.Instance.Type = FileTransferEventType.UploadProject;
            FileTransferEventAdapter.Instance.Context = context;

            // Busy is held only for the SendChanges call; the finally block clears it even when
            // the upload throws, so a failed transfer never leaves the model marked busy.
            RepositoryModel.Instance.Busy = true;
            try
            {
                // Comments are sent only when checking in; otherwise an empty string is passed
                // even if Comments was set.
                string cacheId = RepositoryModel.Instance.Repository.DataManager.SendChanges(localProjectFileName,
                    repoPath,
                    FileTransferEventAdapter.Instance,
                    excludeFiles,
                    Checkin,
                    Checkin ? Comments : string.Empty,
                    CheckOut);

                // A null cache id is stored as an empty string, so readers of CacheId can test for
                // empty only.
                FileTransferEventAdapter.Instance.CacheId = string.IsNullOrEmpty(cacheId) ? string.Empty : cacheId;
            }
            finally
            {
                RepositoryModel.Instance.Busy = false;
            }
        }

        /// <summary>
        /// Returns the repository root for callers that need it; Execute uses it only as a
        /// validation gate.
        /// </summary>
        public static ModelObject ThrowIfInvalid(string repositoryPath, IProtectedContext context)
        {
            string localProjectFileName = context.Project.FileManager.GetProjectFilePath();
            CommandHelper.ThrowIfEmpty(localProjectFileName, "Project Path");

            // Unsaved files make the command fail rather than prompt, so a batch script stops here
            // before any connection or repository check is made.
            bool isSaveNeeded = IsSaveNeededQuery.InvokeAndWait();
            if (isSaveNeeded)
            {
                throw new InvalidOperationException(Message.Format(
                    "The project {0} contains some files that have not been saved. Please save the project first and try again.", localProjectFileName));
            }

            CommandHelper.ThrowIfNotConnected();

            // The resolved path must name an existing repository item; the returned root is then
            // checked for remoteness and permission before ownership.
            ModelObject root = CommandHelper.ThrowIfNotFound(repositoryPath, true);
            CommandHelper.ThrowIfRemote(root);
            CommandHelper.ThrowIfNoPermission(root);

            string user = RepositoryModel.Instance.User;
            String owner = Repository.GetCheckedOutUserName(root);
            // Versioned projects must be checked out by the current user; unversioned ones must be
            // locked by that user instead. Only one of the two rules applies to a given root.
            if (root.IsUnderVersionControl())
            {
                CommandHelper.ThrowIfNotCheckedOutByUser(root);
            }
            else
            {
                CommandHelper.ThrowIfNotLockedByUser(root);
            }
            return root;
        }
    }
}
