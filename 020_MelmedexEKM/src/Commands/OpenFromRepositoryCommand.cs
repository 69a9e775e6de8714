using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.Persistence.Commands;
using Melmedex.EKM.Models;
using System.IO;
using Melmedex.Utilities;
using com.melmedex.ingress.connector.model;
using Melmedex.UI;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Locale;

namespace Melmedex.EKM.Commands
{
    /// <summary>
    /// <example>
    /// <para>
    /// The following example illustrates the opening of an archive from an EKM Repository to local disk.
    /// </para>
    /// <code>
    ///   EKM.SaveToRepository(RepositoryPath=r"\\path_to_EKM_repository\archived_project.wbpz",    // Required
    ///                        ProjectPath=r"\\local_project_path",                                 // Required
    ///                        CheckOut=False                                                       // Optional, applicable only if the project is under version control
    ///                       )
    /// </code>
    /// </example>

    /// </summary>
    // <summary>
    // Open an archived project from EKM repository to Workbench. The opened project will also saved in your local disk with repository info 
    // saved in the local project. Once it's opened, user can modify and save the project locally, send local changes to repository, and also
    // update local project from repository if the project is changed in repository.
    // </summary>
    [Command("OpenFromRepository", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Any)]
    public class OpenFromRepositoryCommand : OpenFromRepositoryInvoker, ICommand
    {
        /// <summary>
        /// Remote repository path to be downloaded from EKM repository
        /// </summary>
        [Parameter(SpecType = typeof(Core.DataSpecs.FilePathSpec))]
        public string RepositoryPath;

        /// <summary>
        ///  Local project path for the repository project to be opened to
        /// </summary>
        [Parameter(SpecType = typeof(Core.DataSpecs.DirectoryPathSpec))]
        public string ProjectPath;
        
        /// <summary>
        /// Should the repository project should be checked out if applicable
        /// </summary>
        [Parameter(IsOptional = true, Default = false)]
        public bool CheckOut;

        /// <summary>
        /// Executes the command with the provided context.
        /// </summary>
        /// <param name="context">The context to be used while executing the command.</param>
        public void Execute(IFullContext context)
        {
            // Backslashes are normalised before the path is resolved or validated, so every later
            // use of RepositoryPath sees the same form.
            RepositoryPath = CommandHelper.ReplaceBackslash(RepositoryPath);
            string remotePath = Repository.GetActualPath(RepositoryPath);

            // Check the basical arguments
            var remoteProject = ThrowIfInvalid(remotePath);

            // Need check out ?            
            if (remoteProject.IsUnderVersionControl() && CheckOut)
            {
                // Checkout only runs when the caller asks for it and the remote project is under
                // version control; otherwise the flag is ignored without error.
                CheckOutCommand.InvokeAndWait(context, remotePath);
            }

            var name = System.IO.Path.GetFileName(RepositoryPath);
            FileTransferEventAdapter.Instance.Message = Message.Format("Downloading {0} from repository", name);
            FileTransferEventAdapter.Instance.RepositoryFilePath = RepositoryPath;
            FileTransferEventAdapter.Instance.Type = FileTransferEventType.Default;
            FileTransferEventAdapter.Instance.Context = context;

            var objNames = new List<string>(new string[] { remotePath });

            RepositoryModel.Instance.Busy = true;
            try
            {
                // Busy is reset in the finally block so a failed download does not leave the
                // repository model marked busy.
                RepositoryModel.Instance.Repository.DataManager.Download(objNames, ProjectPath, true, FileTransferEventAdapter.Instance);
            }
            finally
            {
                RepositoryModel.Instance.Busy = false;
            }
            // Connection details are read after the download so the saved settings describe the
            // session that actually supplied the file.
            string connection = RepositoryModel.Instance.ConnectionName;
            string server = RepositoryModel.Instance.Server;
            string workspace = RepositoryModel.Instance.Workspace;
            // The repository time is stored in UTC, matching the local write time taken with
            // GetLastWriteTimeUtc, so the two can be compared directly.
            var lastModifiedDate = RepositoryModel.Instance.Repository.GetLastModifiedDate(RepositoryPath).ToUniversalTime();
            var localProject = Path.Combine(ProjectPath, name);
            // The archive extension is swapped for the project extension because the local project
            // opened afterwards is the unpacked project, not the downloaded archive.
            localProject = localProject.Replace(FileTypesContainer.ProjectArchive_FileType_Extension, FileTypesContainer.Project_FileType_Extension);

            RepositoryModel.Instance.OnOperationFromRepository = true;
            try
            {
            RepositoryModel.Instance.OpeningFromRepository = true;
            try
            {
                // Only the interactive path gets a ProgressMonitor.
                if (!UIManager.IsRunningInteractively)
                {
                    OpenCommand.InvokeAndWait(context, localProject);
                }
                else
                {
                    OpenCommand.InvokeAndWait(context, new ProgressMonitor(), localProject);
                }
            }
            finally
            {
                // OpeningFromRepository is cleared even when the open fails;
                // OnOperationFromRepository is cleared by the outer finally block.
                RepositoryModel.Instance.OpeningFromRepository = false;
            }

            // The repository settings are written beside the local project only after it has
            // opened, so a failed open leaves no settings file.
            var projectSetting = RepositorySetting.GetFileName(localProject);
            var repositoryProject = RepositorySetting.OpenXml(projectSetting);

            repositoryProject.FilePath = RepositoryPath;
            repositoryProject.Connection = connection;
            repositoryProject.Server = server;
            repositoryProject.Workspace = workspace;
            repositoryProject.RepositoryTime = lastModifiedDate;
            repositoryProject.LocalTime = System.IO.File.GetLastWriteTimeUtc(localProject);
            repositoryProject.Save(projectSetting);

            RepositoryModel.Instance.SetRepositorySetting(repositoryProject);
            // The project has just been synchronised, so it starts with no pending repository
            // changes.
            RepositoryModel.Instance.RepositoryProjectChanged = false;
            }
            finally
            {
                RepositoryModel.Instance.OnOperationFromRepository = false;
            }
        }

        ModelObject ThrowIfInvalid(string remotePath)
        {
            // Connection is checked first, because the later lookups and permission checks need a
            // live repository.
            CommandHelper.ThrowIfNotConnected();
            CommandHelper.ThrowIfEmpty(this.ProjectPath, "ProjectPath");
            CommandHelper.ThrowIfEmpty(this.RepositoryPath, "RepositoryPath");

            // Whatever this returns is used as the remote project, so the checks below assume it
            // found the object.
            var remoteProject = CommandHelper.ThrowIfNotFound(remotePath, true);

            if (!Repository.HasEffectiveDownloadPermission(remoteProject))
            {
                throw new InvalidOperationException(Message.Format("You are not allowed to open the project {0} from repository because you do not have download permission.", RepositoryPath));
            }

            // The destination folder is created if it is missing, and it must be writable before
            // any download starts.
            if (!FileSystem.CreateDirectoryIfNeededAndCheckWritibility(ProjectPath))
            {
                throw new DirectoryNotFoundException("Destination directory not found or created.");
            }

            return remoteProject;
        }


    }
}
