using System.Collections.Generic;
using System.Linq;
using Melmedex.Core;
using Melmedex.Core.Commands;

using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.Core.FileManagement;
using Melmedex.Core.Locale;

using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;

namespace MechanicalTools
{
    public static class BackupUtility
    {
        /// <summary>
        /// Backup the specified file by copying it into the backup directory.
        /// </summary>
        /// <param name="fullContext">fullcontext to use for the <see cref="FileManager.BackupFile(string, bool)"/>.</param>
        /// <param name="filePaths">The file paths.</param>
        public static void BackupFilesByCopying(IFullContext fullContext, IEnumerable<string> filePaths)
        {
            // The sequence is enumerated again by FileManager. A lazily evaluated sequence is
            // therefore computed twice.
            if (filePaths.Any())
                fullContext.Project.FileManager.BackupFiles(filePaths);
        }

        /// <summary>
        /// Backup the specified file by moving it into the backup directory, and deleting it in its original path.
        /// </summary>
        /// <param name="fullContext">fullcontext to use for the <see cref="FileManager.BackupFile(string, bool)"/>.</param>
        /// <param name="filePaths">The file paths.</param>
        public static void BackupFilesByMoving(IFullContext fullContext, IEnumerable<string> filePaths)
        {
            if (filePaths.Any())
            {
                foreach (var path in filePaths)
                {
                    fullContext.Project.FileManager.MoveFileToBackup(path);
                }
            }
        }


        /// <summary>
        /// Backs up the system directory of every container whose type is exactly
        /// "Melmedex.ASim.Addin.Addin:ASim". Other containers are skipped.
        /// </summary>
        public static void BackupProject(IFullContext fullContext)
        {
            foreach (var containerReference in fullContext.Project.GetContainers())
            {
                var containerType = fullContext.Project.GetContainerType(containerReference);
                if (containerType == "Melmedex.ASim.Addin.Addin:ASim")
                    BackupTheSystemDirectory(fullContext, containerReference);
            }
        }

        /// <summary>
        /// A null context or reference does nothing. An unresolved directory name throws instead of
        /// skipping silently.
        /// </summary>
        public static void BackupTheAddinDirectory(IFullContext fullContext, DataContainerReference containerReference)
        {
            if (fullContext != null && containerReference != null)
            {
                string uniqueInstanceDirectoryName = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(fullContext, containerReference);
                if (string.IsNullOrEmpty(uniqueInstanceDirectoryName))
                {
                    //Some thing is wrong. It is expected that all the container references will be having unique instance names.
                    throw new UserReadableFailureException(Message.Format($"Failed to get the unique system directory. Skipping the Backup."));
                }
                fullContext.Project.FileManager.BackupAddinFiles(uniqueInstanceDirectoryName, "ASim");
            }
        }


        public static void BackupTheSystemDirectory(IFullContext fullContext, DataContainerReference containerReference)
        {
            if (fullContext != null && containerReference != null)
            {
                //Get the current system directory structure.
                //For now just use the unique system directory to backup the system directory explicitly
                // in the background.This API needs to be obsoleted when the backup operations are implemented as commands.
                string uniqueInstanceDirectoryName = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(fullContext, containerReference);
                if (string.IsNullOrEmpty(uniqueInstanceDirectoryName))
                {
                    //Some thing is wrong. It is expected that all the container references will be having unique instance names.
                    throw new UserReadableFailureException(Message.Format($"Failed to get the unique system directory. Skipping the Backup."));
                }
                // Unlike the addin variant, this backs up the system files of the whole unique
                // system directory.
                fullContext.Project.FileManager.BackupSystemFiles(uniqueInstanceDirectoryName);
            }
        }
    }
}
