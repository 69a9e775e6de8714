using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Locale;
using Melmedex.Utilities;
using FileSystem = Melmedex.Utilities.FileSystem;

namespace MechanicalTools
{
    /// <summary>
    /// This class basically performs the Backup of the files in the project directory..
    /// </summary>
    internal class ProjectFilesBackupEngine
    {
        private string _projectFileName;
        private string _projectFilesDirectory;
        private string _projectFilesBackupDirectory;
        private string _projectBackupFilename;
        private string _projectFilePath;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectFilesBackupEngine"/> class.
        /// </summary>
        /// <param name="projectFileName"></param>
        /// <param name="projectFileDirectory"></param>
        public ProjectFilesBackupEngine(string projectFileName, string projectFileDirectory)
        {
            _projectFileName = projectFileName;
            _projectFilesDirectory = Path.Combine(projectFileDirectory, projectFileName + "_files");
            _projectFilePath = Path.Combine(projectFileDirectory, projectFileName + ".wbpj");
            // The backup copy of the .wbpj is stored as ".<name>", with no extension, at the root
            // of the backup directory.
            _projectBackupFilename = "." + projectFileName;
            _projectFilesBackupDirectory = GetProjectBackupDirectory(_projectFilePath);
        }


        /// <summary>
        /// Gets the project backup directory.
        /// </summary>
        /// <param name="projectFilePath"></param>
        /// <returns></returns>
        internal static string GetProjectBackupDirectory(string projectFilePath)
        {
            if (String.IsNullOrEmpty(projectFilePath))
                return null;

            var projectFilesDirectoryName = Path.GetFileNameWithoutExtension(projectFilePath) + "_files";
            var projectBackupDirectoryName = string.Format("{0}{1}{2}", ".",
                projectFilesDirectoryName, ".backup");

            return Path.Combine(Path.GetDirectoryName(Path.GetFullPath(projectFilePath)), projectBackupDirectoryName);

        }



        /// <summary>
        /// Gets the project backup directory.
        /// </summary>
        internal string GetProjectBackupDirectory()
        {
            return _projectFilesBackupDirectory;
        }


        #region Private Methods


        /// <summary>
        /// Backups up the project files.
        /// </summary>
        /// <param name="files">The files.</param>
        public void BackupFiles(IEnumerable<string> files)
        {
            if (!CanBackupProjectFiles())
                return;

            foreach (var file in files)
            {
                try
                {
                    BackupFile(file, false);
                }
                catch (Exception)
                {
                }
            }
        }


        /// <summary>
        /// Determines whether [can backup project files].
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance can backup project files; otherwise, <c>false</c>.
        /// </returns>
        private bool CanBackupProjectFiles()
        {
            return true;
        }

        /// <summary>
        /// Backup the specified file from its original location to the backup directory or vice versa.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <param name="moveFile">if set to <c>true</c> [move file].</param>
        /// <returns></returns>
        public bool BackupFile(string file, bool moveFile)
        {
            try
            {
                if (!CanBackupProjectFiles())
                    return false;

                FileInfo fileInfo = new FileInfo(file);
                if (!fileInfo.Exists)
                    return false;

                //Special Case: While the file structure is .wbpj and systemdata file, we will be backing up the 
                //wbpj file with a special name as described in the BackupWBProjectFile method.
                if (fileInfo.Name == _projectFileName + ".wbpj")
                    return BackupWBProjectFile();

                // The file must lie inside the project files directory. Otherwise the prefix strip
                // produces a wrong path or throws.
                string backedUpFileName = ChangeRootPrefix(fileInfo.FullName, _projectFilesDirectory,
                                                                _projectFilesBackupDirectory);

                if (File.Exists(backedUpFileName))
                    return false;
                if (moveFile)
                {
                    var message = Melmedex.Utilities.FileSystem.MoveFile(fileInfo.FullName, backedUpFileName);
                    // A null message from MoveFile is treated as success. Only then is the source
                    // deleted and the deletion logged.
                    if (message == null)
                    {
                        fileInfo.Delete();
                        FileSystemLogger.LogDeleted(LogLevel.Info, false, fileInfo.FullName);
                    }
                }
                else
                    Melmedex.Utilities.FileSystem.CopyFile(fileInfo.FullName, backedUpFileName);
            }
            catch (Exception ex)
            {
                throw new ProjectFilesBackupException(Message.Format("Failed to back up file."), file, ex);
            }

            return true;
        }


        /// <summary>
        /// Re-roots a path. For example, "C:\w\p_files\dp0\a.txt" moved from "C:\w\p_files" to
        /// "C:\w\.p_files.backup" becomes "C:\w\.p_files.backup\dp0\a.txt".
        /// </summary>
        internal static string ChangeRootPrefix(string fullName, string fromRootDir, string toRootDir)
        {
            string projectFilesDirectoryStrippedRootPrefixFromBackup = StripRootPrefix(fullName, fromRootDir);

            return Path.Combine(toRootDir, projectFilesDirectoryStrippedRootPrefixFromBackup);
        }

        private static string StripRootPrefix(string fullName, string rootDir)
        {
            // Assumes one separator directly after the root, with no trailing separator on
            // rootDir.
            return fullName.Substring(rootDir.Length + 1);
        }

        /// <summary>
        /// Backups the WB project file.
        /// </summary>
        internal bool BackupWBProjectFile()
        {
            if (!CanBackupProjectFiles())
                return false;
            if (!File.Exists(_projectFilePath))
                return false;
            var backupWBProjectPath = Path.Combine(_projectFilesBackupDirectory, _projectBackupFilename);
            // The existence check keeps the first saved copy, so the overwrite policy never
            // applies here.
            if (!File.Exists(backupWBProjectPath))
                Melmedex.Utilities.FileSystem.CopyFile(_projectFilePath, backupWBProjectPath,
                    DuplicateFileResolvePolicy.OverwriteExisting);
            return true;

        }


        #endregion
    }
}
