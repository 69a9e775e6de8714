using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using System.Linq;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Simulation.Core.DataModel;

namespace Melmedex.Simulation.Core
{
	/// <summary>
	/// Backs up by copying, leaving all working files in place.
	/// </summary>
	internal class BackupCopyHelper : BackupHelperBase
	{

		public BackupCopyHelper(IFullContext context, DataContainerReference modelContainer, string contactToolDirectoryName = null) : base(context, modelContainer, contactToolDirectoryName)
		{
		}

		/// <summary>
		/// Copies all files in the Mechanical Work Directory on a system to the 
		/// project backup directory. This should be called after it has been determined the Mechanical Database
		/// will be migrated to the new version.
		/// </summary>
		public override void BackupAddinFiles()
		{
			string directory = GetDirectoryToBackup();
			if (!string.IsNullOrEmpty(directory))
			{
				CopyDirectoryToBackup(directory);
			}
		}

		public override void BackupContactToolFiles()
		{
			if (!string.IsNullOrEmpty(ContactToolDirectoryName))
			{
				try
				{
					var contactToolDirectory = GetChildOfMechanicalDatabaseSiblingDirectory(ContactToolDirectoryName);
					if (!string.IsNullOrEmpty(contactToolDirectory) && Directory.Exists(contactToolDirectory))
					{
						CopyDirectoryToBackup(contactToolDirectory);
					}
				}
				catch (Exception)
				{
					ErrorHelper.PublishWarningMessage(
						Message.Format("Unable to backup contact tool directory for Mechanical database {0}", GetMechanicalDatabaseFilename()));
				}
			}
		}

		/// <summary>
		/// Wildcard friendly copying.
		/// </summary>
		/// <param name="filePaths">The file paths.</param>
		public override void BackupFiles(List<string> filePaths)
		{
			if (filePaths != null)
			{

				foreach (var filePath in filePaths)
				{
					var directoryPath = Path.GetDirectoryName(filePath);
					var filename = Path.GetFileName(filePath);
					if (Directory.Exists(directoryPath))
					{
						// Wildcards in the file name part are expanded within that directory only,
						// without subfolders.
						foreach (var file in Directory.GetFiles(directoryPath, filename, SearchOption.TopDirectoryOnly))
						{
							Context.Project.FileManager.BackupFile(file);
						}
					}
				}
			}
		}

		/// <summary>
		/// Since the Mechanical Database can change names we take the 
		/// FIRST one returned when asking for a MechanicalModel from CPS.
		/// This would normally be the one that the container was created with
		/// but we cannot be 100% sure it will normally be the only one in the 
		/// container.
		/// </summary>
		public void BackupMechanicalDatabaseFiles()
		{
			var mechanicalDatabase = GetMechanicalDatabaseFilename();
			if (!string.IsNullOrEmpty(mechanicalDatabase))
			{
				Context.Project.FileManager.BackupFile(mechanicalDatabase);

				// Copies the database's like-named folder and each direct subfolder, one level
				// only, since CopyDirectoryToBackup does not recurse.
				var descendantDirectories = GetDescendantDirectoriesOfMechanicalDatabaseDirectory();
				foreach (var descendantDirectory in descendantDirectories)
				{
					CopyDirectoryToBackup(descendantDirectory);
				}
			}
            var mechanicalMeshDatabase = GetMechanicalMeshDatabaseFilename();
            if (!string.IsNullOrEmpty(mechanicalMeshDatabase))
            {
                Context.Project.FileManager.BackupFile(mechanicalMeshDatabase);
            }
		}

		public void BackupAssemblyDirectoryFiles()
		{
			var directory = GetModelAssemblyDirectory();
			if (!string.IsNullOrEmpty(directory) && Directory.Exists(directory))
			{
				CopyDirectoryToBackup(directory);
			}
		}

		/// <summary>
		/// Copies all files in the in the Directory
		/// </summary>
		/// <param name="directory">The name of the directory to copy from</param>
		private void CopyDirectoryToBackup(string directory)
		{
			// Top-level files only; subfolders are not copied.
			var filenames = Directory.GetFiles(directory);
			foreach (var filename in filenames)
			{
				Context.Project.FileManager.BackupFile(filename);
			}
		}
	}
}
