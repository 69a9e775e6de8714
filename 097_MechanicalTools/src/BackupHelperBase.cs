using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Utilities;

namespace MechanicalTools
{
    /// <summary>
    /// Base for an operation that backs up project files before it changes them. Subclasses name
    /// the files to copy (modified) and the files to move (deleted), or report that they handle
    /// backup themselves.
    /// </summary>
    public class BackupHelperBase
    {
        public static readonly ReadOnlyCollection<string> EmptyFileList = new List<string>().AsReadOnly();
        private const string BaseOperationName = "BaseOperation";
        private const string UnsavedProjectName = "unsaved_project";
        private string _projectFileName = "";
        private ProjectFilesBackupEngine _projectfilesBackupEngine;
        private string _projectFileDirectory;
        private string _workingDir;


        public BackupHelperBase(IAnalysis analysis)
        {
            string projectFileNameWithoutExtension = "";
            string projectFileDirectory = "";
            _workingDir = analysis.WorkingDir;
            // The working directory is expected to sit under a design point folder inside
            // "<name>_files". The last "dp" in the path marks where that folder starts.
            int index = _workingDir.LastIndexOf("dp", StringComparison.InvariantCulture);
            // If no "dp" is found, both the name and the directory stay empty, and the engine is
            // built from empty strings.
            _projectFileDirectory = projectFileDirectory;
            if (index != -1)
            {
                // Cutting the path at "dp" leaves "...\<name>_files\". GetDirectoryName then drops
                // the trailing separator, so GetFileName returns "<name>_files".
                string systemDataFile = Path.GetDirectoryName(_workingDir.Substring(0, index));
                string filename = Path.GetFileName(systemDataFile);
                if (filename != null)
                    projectFileNameWithoutExtension = filename.Replace("_files", "");
                _projectFileName = projectFileNameWithoutExtension;
                _projectFileDirectory = Path.GetDirectoryName(systemDataFile);
            }


            _projectfilesBackupEngine = new ProjectFilesBackupEngine(_projectFileName, _projectFileDirectory);
        }

        /// <summary>
        /// The main backup API that can be called to backup the modified resource files instead of printing a warning that all the modified files will be lost...
        /// </summary>
        public void Backup()
        {

            // Unsaved or unresolved projects are skipped unless a subclass opts in. The Contains
            // check also matches any name that includes "unsaved_project".
            if (!CanAllowBackupForUnsavedProject() && (_projectFileName.Contains(UnsavedProjectName) || string.IsNullOrEmpty(_projectFileName)))
                return;

            // Each list is gathered exactly once. The overrides may be computed, so calling them
            // again could return different paths.
            var pathsBeforebackup = GetFilesThatAreGoingToBeModified().ToList();
            var pathsAftrebackup = GetFilesThatAreGoingToBeDeleted().ToList();

            // -- if this operation is not even putting any modified files, then return;
            if (!pathsBeforebackup.Any() && !pathsAftrebackup.Any())
            {
                // When an operation declares no files, it must say it handles backup itself.
                // Otherwise a warning is raised, and only in framework development mode.
                if (!HandledBackup())
                {
                    Warn();
                }
                return;
            }

            //Checking the list with files who have changed during the operation (addition, modification, deletion)
            var finalListOfPathsbackup = IOUtility.ExtractExpandedFileList(pathsBeforebackup).ToList();
            //Checking the list with files who have changed (deletion)
            var finalListOfPathsdelete = IOUtility.ExtractExpandedFileList(pathsAftrebackup).ToList();

            // A file cannot be both copied and moved. Copying first and then moving would leave
            // the moved file at the backup path already, and the move would skip it.
            if (finalListOfPathsbackup.Intersect(finalListOfPathsdelete).Any())
            {
                throw new InvalidOperationException(Message.Format("Modified files list and Deleted files list have some intersections"));
            }
            else
            {
                // Copies run before moves, and both lists are checked for overlap before any file
                // is touched, so the check never fails after a partial backup.
                BackupFilesByCopying(finalListOfPathsbackup);
                BackupFilesByMoving(finalListOfPathsdelete);

            }

        }

        //------------------------------------------------------------------------
        //  OverRiding:: METHODS
        //---------------------------------------------------------------------

        /// <summary>
        /// Indicates whether the backup should occur even if the project has not yet been saved.By default, back-up is not performed for unsaved projects.
        /// </summary>
        /// <returns></returns>
        public virtual bool CanAllowBackupForUnsavedProject()
        {
            return false;
        }

        /// <summary>
        /// Need to get the list of files that are going to be deleted.
        /// This method is loaded for those operations (like refresh) that might need to know which of the files are going to be deleted based on the operation
        /// </summary>
        /// <returns></returns>
        public virtual IEnumerable<string> GetFilesThatAreGoingToBeDeleted()
        {
            return EmptyFileList;
        }

        /// <summary>
        /// Overrideable method to indicate which files are going to be modified on this operation.
        /// Note that not all data is serialized when a project is saved so it's possible for some data to have changed
        /// which is not backed up. This method is intended to be called at the beginning of any method that results in
        /// some files being modified.
        /// Mark this method as virtual: For named. Instance operations and operations that intend to change known list of files, then mark the operation to return
        /// the list of all the files that are going to get changed. Most of the CAX operations can override this method.
        /// </summary>
        /// <returns></returns>
        public virtual IEnumerable<string> GetFilesThatAreGoingToBeModified()
        {
            return EmptyFileList;
        }

        /// <summary>
        /// Returns the operation names like 'import' or 'solve'
        /// </summary>
        /// <returns></returns>
        public virtual string GetOperationName()
        {
            return BaseOperationName;
        }


        /// <summary>
        /// Overrideable method to indicate whether this operation will handle its own backup.
        /// </summary>
        /// <returns></returns>
        public virtual bool HandledBackup()
        {
            return false;
        }

        //-----------------------------------------------------------
        //        PRIVATE METHODS to the file
        //-------------------------------------------------------------

        private void Warn()
        {
            // The default or an empty operation name falls back to ToString(), so the warning
            // names the concrete type.
            string opName = GetOperationName();
            if (opName == BaseOperationName || string.IsNullOrEmpty(opName))
                opName = ToString();

            string message = $"'{opName}' is not handling the backup. Please return true from HandledBackup() or return true from CanBackupSystemDirectory() or return true from CanBackupAddinDirectory() or return at least one file path from GetFilesThatAreGoingToBeModified() or return at least one file path from GetFilesThatAreGoingToBeDeleted().";
            //Even though Adding items to the queue is allowed, since all the operations that are writing files into the project directory are expected to handle their own backup as a concrete backup implementation
            //there is no need to add these messages to the queue for User to see. Just Log these in the debug log file. 

            string fwDevString = Environment.GetEnvironmentVariable("MELMEDEX_FRAMEWORK_DEVELOPMENT");
            // The message is published only when MELMEDEX_FRAMEWORK_DEVELOPMENT is exactly "1". In
            // all other cases the warning is silent.
            if (fwDevString != null && fwDevString == "1")
            {
                var warning = new StandardMessageEvent(MessageType.Warning, String.Empty, string.Empty, message);
                // PublishAndWait blocks until the message event has been handled.
                EventManager.FrameworkInstance.PublishAndWait(warning);
            }

        }

        /// <summary>
        /// Backup the specified file by copying it into the backup directory.
        /// </summary>
        /// <param name="thefilePaths">The file paths.</param>
        private void BackupFilesByCopying(IEnumerable<string> thefilePaths)
        {
            var filePaths = thefilePaths.ToList();
            if (filePaths.Any())
                BackupFiles(filePaths);
        }

        /// <summary>
        /// this method is to backup the files in the project directory to backup folder.
        /// </summary>
        /// <param name="filePaths"></param>
        private void BackupFiles(IEnumerable<string> filePaths)
        {
            _projectfilesBackupEngine.BackupFiles(filePaths);
        }


        /// <summary>
        /// Backup the specified file by moving it into the backup directory, and deleting it in its original path.
        /// </summary>
        /// <param name="thefilePaths">The file paths.</param>
        private void BackupFilesByMoving(IEnumerable<string> thefilePaths)
        {
            var filePaths = thefilePaths.ToList();
            if (filePaths.Any())
            {
                foreach (var path in filePaths)
                {
                    MoveFileToBackup(path);
                }
            }
        }

        /// <summary>
        /// Backs up the file by moving it from the project directory to the Backup directory and then deleting the file from the project files directory.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        private bool MoveFileToBackup(string filePath)
        {
            // Moving deletes the source. Failures come back as ProjectFilesBackupException, and
            // Backup lets that propagate.
            return _projectfilesBackupEngine.BackupFile(filePath, true);
        }

        internal string GetProjectBackupDirectory()
        {
            return _projectfilesBackupEngine.GetProjectBackupDirectory();
        }

        /// <summary>
        /// Checks if the backup directory is null or contains no files except for CAERep.xml and solve.out
        /// </summary>
        /// <returns></returns>
        public bool BackupDirectoryIsNullOrEmpty()
        {
            var dbFilesDirectory = GetProjectBackupDirectory();
            var prorjectFilesFolder = Path.Combine(_projectFileDirectory, _projectFileName + @"_files");
            // Maps the working directory from the "<name>_files" tree onto the backup tree. The
            // working directory must start with that folder plus a separator, or the substring is
            // wrong or throws.
            var correspondingBackupDirectory = ProjectFilesBackupEngine.ChangeRootPrefix(_workingDir,
                    prorjectFilesFolder,
                    dbFilesDirectory);
            if (string.IsNullOrEmpty(correspondingBackupDirectory))
                return true;
            if (!Directory.Exists(correspondingBackupDirectory))
                return true;
            var fileList = Directory.GetFiles(correspondingBackupDirectory).ToList();
            //exclude CAErep.xml and solve.out files
            if (!fileList.Any())
                return true;
            var exclusionFiles = new List<string> { "CAERep.xml", "solve.out" };
            foreach (var exFile in exclusionFiles)
            {
                var correspondingBackupWorkingDir = Path.Combine(correspondingBackupDirectory,
                    exFile);
                // Directory.GetFiles returns full paths, so the excluded names are compared as
                // full paths under the backup directory. The match is case-sensitive.
                if (fileList.Contains(correspondingBackupWorkingDir))
                    fileList.Remove(correspondingBackupWorkingDir);
            }

            return !fileList.Any();
        }
    }
}
