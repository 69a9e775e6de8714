/*
 * Pulls the latest copy of a project from the EKM repository into the local project file and
 * reopens it. Execute first validates through ThrowIfInvalid, then optionally saves a backup copy
 * and stops if the project is locked elsewhere. It then resets the project, optionally checks out,
 * downloads through the shared FileTransferEventAdapter, reopens the project and stores the new
 * local and repository times in the project's settings file. Flags on the RepositoryModel
 * singleton (MetaDataGenerationSuppressed, Busy, OpeningFromRepository) are set around single
 * steps and cleared in finally blocks, so an exception does not leave them set.
 */
using System;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Locale;
using Melmedex.Core.Persistence.Commands;
using com.melmedex.ingress.connector.model;
using Melmedex.EKM.Models;

namespace Melmedex.EKM.Commands
{
	/// <summary>
	/// Get changes of the project from EKM repository.
	/// </summary>
	/// <example>
	/// <para>
	/// The following example illustrates the obtaining of project changes from an EKM repository.
	/// </para>
	/// <code>
	///   EKM.GetChangesFromRepository(BackupProject=False,
	///                                Checkout=False)
	/// </code>
	/// </example>
	[Command("GetChangesFromRepository", Exposure = ExposureLevel.Public)]
	public class GetChangesFromRepositoryCommand : GetChangesFromRepositoryInvoker, ICommand
	{
		#region Command Parameters

		/// <summary>
		/// Backup current project
		/// </summary>
		[Parameter(Default = false, IsOptional = true)]
		public bool BackupProject;

		/// <summary>
		/// Checkout flag if under version controlled project
		/// </summary>
		[Parameter(Default = false, IsOptional = true)]
		public bool CheckOut;
        #endregion Command Parameters

        #region Command Implementation

        /// <summary>
        /// Executes this command.
        /// </summary>
        /// <param name="context">The context in which the command is executed.</param>
        public void Execute(IFullContext context)
		{
            string projFilePath = context.Project.FileManager.GetProjectFilePath();
            // ThrowIfInvalid compares the repository against the RepositoryTime in this same
            // current setting, so the command fails unless the stored file has changed since that
            // time.
            string repPath = RepositoryModel.Instance.Setting.FilePath; // as in user prefs

			ModelObject repositoryObject = ThrowIfInvalid(projFilePath, repPath,
				RepositoryModel.Instance.Setting.RepositoryTime);

			string prefFile = RepositorySetting.GetFileName(projFilePath);
			// The settings object is read before the project is reset and reopened; the new
			// timestamps are written into it at the end.
			RepositorySetting setting = RepositorySetting.OpenXml(prefFile);

			//back up project file

			if (BackupProject)
			{
				string backupProject = string.Empty;
				// For example, "C:\Work\Model.wbpj" becomes "C:\Work\Model_backup.wbpj"; the
				// suffix is inserted only when the extension is found after the first character.
				int lastIndex = projFilePath.LastIndexOf(".wbpj", StringComparison.OrdinalIgnoreCase);
				if (lastIndex > 0)
				{
					backupProject = projFilePath.Insert(lastIndex, "_backup");
				}

			    // throwif locked
			    var backupProjectLockTool = ProjectLockTool.CheckForExternalProjectLock(backupProject);
			    // A lock held elsewhere aborts the command unless ForceUnlock returns true.
			    if (backupProjectLockTool != null && !backupProjectLockTool.ForceUnlock())
			    {
			        throw new InvalidFileOperationException(Message.Format("The backup project {0} is locked.", backupProject));
			    }

				// Suppression covers only the backup save, and the finally block restores it even
				// when the save throws.
				RepositoryModel.Instance.MetaDataGenerationSuppressed = true;
				try
				{
					SaveCommand.InvokeAndWait(context, backupProject, true);
				}
				finally
				{
					RepositoryModel.Instance.MetaDataGenerationSuppressed = false;
				}
				// Removes the repository settings file for the backup path after the save.
				RepositorySetting.DeleteFile(backupProject);
			}

		    // first throw if locked
		    var lockTool = ProjectLockTool.CheckForExternalProjectLock(projFilePath);
		    if (lockTool != null && !lockTool.ForceUnlock())
		    {
		        throw new InvalidFileOperationException(Message.Format("The current project {0} is locked.", projFilePath));
		    }
            else
		    {
		        // The reset runs only after the lock check passes, before the download overwrites
		        // the project file.
		        Melmedex.ProjectSchematic.Commands.ResetCommand.InvokeAndWait(context);
            }
            
            if (CheckOut)
                CheckOutCommand.InvokeAndWait(context, repPath);

            string projName = Path.GetFileName(projFilePath);
            // The adapter is a shared singleton, so all four properties are set before GetChanges
            // receives it as the transfer listener.
            FileTransferEventAdapter.Instance.Message = Message.Format("Downloading {0} from repository",
                projName);
            FileTransferEventAdapter.Instance.RepositoryFilePath = repPath;
            FileTransferEventAdapter.Instance.Type = FileTransferEventType.Default;
            FileTransferEventAdapter.Instance.Context = context;

            var actPath = Repository.GetActualPath(repPath);

            // Busy stays true only for the download and is cleared in finally even if GetChanges
            // throws.
            RepositoryModel.Instance.Busy = true;
            try
            {
                RepositoryModel.Instance.Repository.DataManager.GetChanges(projFilePath, actPath,
                    FileTransferEventAdapter.Instance);
            }
            finally
            {
                RepositoryModel.Instance.Busy = false;
            }

            // OpeningFromRepository is true only while OpenCommand runs.
            RepositoryModel.Instance.RepositoryProjectChanged = false;
			RepositoryModel.Instance.OpeningFromRepository = true;

            try
            {
                OpenCommand.InvokeAndWait(context, projFilePath);
            }
            finally
            {
                RepositoryModel.Instance.OpeningFromRepository = false;
            }

			// Both times are kept in UTC, so a later ThrowIfInvalid compares repository times on
			// the same basis.
			setting.LocalTime = File.GetLastWriteTimeUtc(projFilePath);
			setting.RepositoryTime = RepositoryModel.Instance.Repository.GetLastModifiedDate(repPath).ToUniversalTime();

			// The updated setting is installed on the model and saved to the same file it was read
			// from.
			RepositoryModel.Instance.SetRepositorySetting(setting);
			RepositoryModel.Instance.Setting.Save(RepositorySetting.GetFileName(projFilePath));
		}

		/// <summary>
		/// The checks run in order: both paths non-empty, matching file names without extension
		/// (Model.wbpj and a repository path ending in Model.wbpj pass, Model against Model2
		/// throws), a connection, an existing entity, not remote, downloadable, and finally a
		/// repository time newer than lastKnownRepo. The found entity is returned.
		/// </summary>
		public static ModelObject ThrowIfInvalid(string projectPath, string repoPath, DateTime lastKnownRepo)
		{
            CommandHelper.ThrowIfEmpty(projectPath, "ProjectPath");
			CommandHelper.ThrowIfEmpty(repoPath, "RepositoryPath");

			string projName = Path.GetFileNameWithoutExtension(projectPath);
			string repoProjName = Path.GetFileNameWithoutExtension(repoPath);
			if (projName != repoProjName)
			{
				throw new ArgumentException(Message.Format("Project name {0} is different from repository project name {1}.",
					projName, repoProjName));
			}

            CommandHelper.ThrowIfNotConnected();

            var entity = CommandHelper.ThrowIfNotFound(repoPath, true);
            CommandHelper.ThrowIfRemote(entity);
            CommandHelper.ThrowIfCannotDownload(entity);

			DateTime repositoryTime = RepositoryModel.Instance.Repository.GetLastModifiedDate(entity).ToUniversalTime();
			bool changed = Repository.IsRepositoryFileNewer(repositoryTime, lastKnownRepo);
			// An unchanged repository raises InvalidOperationException, so Execute stops before it
			// touches the local project.
			if (!changed) throw new InvalidOperationException(Message.Format("Project on repository has not changed."));
			return entity;
		}

        #endregion Command Implementation
    }
} // namespace Melmedex.EKM.Commands
