using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.Events;
using Melmedex.Core.DataModel;
using Melmedex.Core.Scripting;
using Melmedex.Utilities;
using Melmedex.UI.Standard; 

using com.melmedex.ingress.client.api;

namespace Melmedex.EKM.Models
{
    /// <summary>
    /// This utility class exposes operations for project in the Models module.
    /// </summary>
    public class ProjectUtility
    {
        /// <summary>
        /// Indicates whether a project is reverted.
        /// </summary>
        internal static bool _projectReverted = false;

        /// <summary>
        /// Gets or sets a value indicating whether a project is reverted.
        /// </summary>
        public static bool ProjectReverted
        {
            get { return _projectReverted; }
            set { _projectReverted = value; }
        }

        /// <summary>
        /// Backup a local project file and its files directory.
        /// </summary>
        /// <param name="localProject">The full path of local project.</param>
        public static void BackupLocalProject(string localProject)
        {
            if (String.IsNullOrEmpty(localProject))
            {
                return;
            }

            string backupProject = localProject;
            // LastIndexOf is used so that an earlier ".wbpj" in a folder name is not the one
            // rewritten, e.g. "C:\a\proj.wbpj" becomes "C:\a\proj_backup.wbpj".
            int dirIndex = backupProject.LastIndexOf(".wbpj");
            // A path without ".wbpj", or one starting with it, is left unchanged, so the backup
            // target then equals the source path.
            if (dirIndex > 0)
            {
                backupProject = backupProject.Insert(dirIndex, "_backup");
            }

            ProjectLockTool Tool = ProjectLockTool.CheckForExternalProjectLock(backupProject);
            // A lock held by another process must be released before the copy; failing to force it
            // aborts the whole backup with an exception.
            if ((Tool != null) && (!Tool.ForceUnlock()))
            {
                throw new InvalidFileOperationException(
                    Message.Format("The backup project {0} is locked.", backupProject));
            }


            // Backup the project file. Backup project is not marked as dirty to honor model status.
            if (File.Exists(localProject))
            {
                // Overwrite is true so that an earlier backup at the same path is replaced rather
                // than causing an IOException.
                File.Copy(localProject, backupProject, true);
            }

            // Backup the current project files directory.
            string currentDir = FileManager.GetProjectFilesDirectory(localProject);
            if (Directory.Exists(currentDir))
            {
                string backupDir = currentDir;
                // The files directory gets the same suffix before "_files", e.g. "proj_files"
                // becomes "proj_backup_files", which keeps it paired with "proj_backup.wbpj".
                int dirIndex1 = backupDir.LastIndexOf("_files");
                // When the directory name has no "_files" marker, the copy is skipped instead of
                // overwriting the source directory.
                if (dirIndex1 > 0)
                {
                    backupDir = backupDir.Insert(dirIndex1, "_backup");
                    FileSystem.CopyDirectory(currentDir, backupDir, true, DuplicateFileResolvePolicy.Overwrite);
                }
            }

            // The repository settings file of the backup copy is removed, so the backup is not
            // treated as linked to the repository.
            RepositorySetting.DeleteFile(backupProject);
        }

        /// <summary>
        /// Backup current project file and its files directory.
        /// </summary>
        /// <param name="context">The command context.</param>
        public static void BackupCurrentProject(IProtectedContext context)
        {
            if (context == null)
            { return; }

            string backupProject = context.Project.FileManager.GetProjectFilePath();

            int dirIndex = backupProject.LastIndexOf(".wbpj");
            if (dirIndex > 0)
            {
                backupProject = backupProject.Insert(dirIndex, "_backup");
            }

            // SaveAs backup file and backup all project files.
            // The SaveAsCommand works on the current working project which is going to be replaced by a new opened project.
            ProjectOperationUtility.ProjectRealSaveAs(context, backupProject);

            RepositorySetting.DeleteFile(backupProject);
        }

        /// <summary>
        /// Converts a long string to a standard timestamp string.
        /// </summary>
        /// <param name="timeStamp">The timestamp to convert to UniversalString.</param>
        public static string ConvertDateTimeToUniversalString(DateTime timeStamp)
        {
            timeStamp = timeStamp.ToUniversalTime();
            // The "o" round-trip format on a UTC value ends in "Z", e.g.
            // "2000-01-02T03:04:05.0000000Z".
            return timeStamp.ToString("o");
        }


        /// <summary>
        /// Load file and get the content of the recorded repository path.
        /// </summary>
        /// <param name="projectUserFilesDirectoryPath">The path of project user directory.</param>
        /// <returns>The content of the recorded repository path.</returns>
        public static XmlDocument QueryRecordedRepositoryPath(string projectUserFilesDirectoryPath)
        {
            // e.g. ...\MyProject_files\user_files\.ekmRepository.xml
            string xmlPath = Path.Combine(projectUserFilesDirectoryPath, ".ekmRepository.xml");

            // Early out in the case that it doesn't exist
            if (!File.Exists(xmlPath))
            {
                return null;
            }

            // Sanity check that it isn't empty in the case something went wrong in writing it and the file is empty (0 bytes).
            FileInfo fileInfo = new FileInfo(xmlPath);
            // A zero-byte file would make XmlDocument.Load throw, so it is treated like a missing
            // file and returns null.
            if (fileInfo.Length < 1)
            {
                return null;
            }

            XmlDocument newDoc = new XmlDocument();
            newDoc.Load(xmlPath);
            return newDoc;
        }

        /// <summary>
        /// Search the real exception from the exception chain.
        /// </summary>
        /// <typeparam name="T">The type of the real exception.</typeparam>
        /// <param name="exception">The exception thrown from download failure.</param>
        /// <returns>The real exception.</returns>
        public static T GetRealException<T>(Exception exception) where T : class
        {
            T downloadException = null;

            // Walks the InnerException chain from the outermost exception and returns the first
            // match, so an outer wrapper of type T takes precedence over an inner one.
            for (Exception ex = exception; ex != null; ex = ex.InnerException)
            {
                downloadException = ex as T;

                if (downloadException != null)
                {
                    return downloadException;
                }
            }

            return null;
        }

        /// <summary>
        /// Get the value of a specific object property.
        /// </summary>
        /// <typeparam name="T">The type of property value.</typeparam>
        /// <param name="dref">The data reference representing the object.</param>
        /// <param name="name">The name of the property to query.</param>
        public static T GetProperty<T>(DataReference dref, string name)
        {
            // Returns default(T) on a null reference or on any failure, including a wrong cast, so
            // callers cannot tell failure apart from a real default value.
            T result = default(T);
            if (dref == null)
            {
                return result;
            }

            try
            {
                IQueryContext queryContext = CurrentContext.AsQueryContext;
                // The read lock is held only during the property read and is released by the using
                // block even if the cast throws.
                using (queryContext.ContainerReadLock(dref.Container))
                {
                    result = (T)queryContext.Project.GetProperty(dref, name);
                }
            }
            catch (Exception ex)
            {
                PublishException(ex, ex.Message, MessageType.Error);
            }

            return result;
        }

        /// <summary>
        /// Publish a global exception message.
        /// </summary>
        /// <param name="e">The exception to publish.</param>
        /// <param name="message">The exception message.</param>
        /// <param name="type">The type of the overall exception.</param>
        public static void PublishException(Exception e, string message, MessageType type)
        {
            // Publishing runs on a pool thread, so the caller does not block on PublishAndWait;
            // the exception is reported later and out of order.
            ThreadPool.QueueUserWorkItem(delegate
            {
                EventManager.FrameworkInstance.PublishAndWait(
                    new StandardExceptionEvent(type,
                        e,
                        message));
            });
        }

        /// <summary>
        /// AboutToSave event handler use to determine whether additional meta-data genration 
        /// for a project being saved is needed.
        /// In the typical case the meta-data will be executed when saving a workbench project
        /// that feeds into a repository.
        /// </summary>
        /// <param name="e">Standard event with known params.</param>
        public static void HandleAboutToSave(IEvent e)
        {
            // Early exit for Revert's and Exports while the repository meta-data script is not set
            // to be called on Revert nor Export.
            bool isRevertible = (bool)e.GetData("IsRevertible");
            // Both flags are unboxed directly, so the event must carry both keys as bool or this
            // throws.
            bool isDesignPointExporting = (bool)e.GetData("IsExportingDesignPoint");
            if (isRevertible || isDesignPointExporting)
            {
                return;
            }

            // Early exit if meta-data generation is suppressed based on preferences
            if (RepositoryModel.Instance.MetaDataGenerationSuppressed)
            {
                return;
            }

            // Get the command's context
            IFullContext context = e.GetData("CommandContext") as IFullContext;

            // Do meta-data generation if it is determined that it is possible to do it
            if (CanGenerateEkmMetaData(context))
            {
                GenerateEkmMetaData(context);
            }
        }

        /// <summary>
        /// Calls repository API wb_utils function to generate a number
        /// of user specific meta-data files for EKM server.
        /// Addins/EKM/Scripts/wb_utils.py is generated by the repository
        /// Addins/EKM/Scripts/wb_utils.txt when connectors are registered.
        /// A unique python script is used because Applications is not available
        /// in the standard python API.
        /// </summary>
        /// <param name="context">The command context.</param>
        public static void GenerateEkmMetaData(IFullContext context)
        {
            try
            {
                // Stop recently used file process because this function is called when saving.
                // We don't need to update recenlty used files again.
                RecentlyUsedFilesManager.SetAdditionsEnabled(false);

                // Check if the utility script exists
                string awpRoot = System.Environment.GetEnvironmentVariable("AWP_ROOT182");
                // With the variable unset or the script missing, nothing is generated and no error
                // is raised.
                if (awpRoot != null)
                {
                    string path = Path.Combine(awpRoot, "Addins", "EKM", "Scripts", "wb_utils.py");
                    if (File.Exists(path))
                    {
                        // Generate the utility script
                        RunScriptCommand gsc = new RunScriptCommand();
                        gsc.FilePath = path;
                        gsc.InvokeAndWait(context);

                        // Call the utility function to generate meta-data files
                        string directory = context.Project.FileManager.GetEkmMetaDataDirectoryPath();
                        string report = Path.Combine(directory, "report", "report.xml");
                        string metaData = Path.Combine(directory, "ekm-meta-data.xml");
                        string fileMap = Path.Combine(directory, "system-files-association.txt");

                        IScriptingEngine scriptingEngine = ScriptingEngineFactory.GetScriptingEngine();

                        scriptingEngine.Execute("exporter = EkmDataExporter()", context);
                        // Paths are quoted through ToPythonStringLiteral so that Windows
                        // backslashes and quote characters do not break the generated Python
                        // statement.
                        scriptingEngine.Execute("exporter.exportData(metadataFileName=" + ToPythonStringLiteral(metaData) + ", systemFilesMapName=" + ToPythonStringLiteral(fileMap) + ", reportPath=" + ToPythonStringLiteral(report) + ")", context);
                    }
                }
            }
            catch (Exception)
            {
                // Supress meta-data generation failures because the list of actions that can
                // trigger this call is so vast.
            }
            finally
            {
                RecentlyUsedFilesManager.SetAdditionsEnabled(true);
            }
        }

        /// <summary>
        /// Quotes a value as a python string literal, escaping backslashes and quotes.
        /// </summary>
        /// <param name="value">The value to quote.</param>
        /// <returns>The quoted python string literal.</returns>
        private static string ToPythonStringLiteral(string value)
        {
            // Backslashes must be escaped first; otherwise the backslashes added for quotes and
            // newlines would be doubled again.
            string escaped = (value ?? string.Empty)
                .Replace("\\", "\\\\")
                .Replace("'", "\\'")
                .Replace("\r", "\\r")
                .Replace("\n", "\\n");
            return "'" + escaped + "'";
        }

        /// <summary>
        /// Gets the list of file paths to omit. A list of 'omitted' paths will be returned
        /// regardless of whether it is used or not; currently no paths are omitted.
        /// </summary>
        /// <param name="context">The command context.</param>
        /// <param name="includeResultFiles">Whether or not to produce a list that excludes result files.</param>
        /// <param name="includeExternalFiles">Whether or not to produce a list that excludes external files.</param>
        /// <returns>The list of omitted paths.</returns>
        public static List<string> GetOmissions(IFullContext context, bool includeResultFiles, bool includeExternalFiles)
        {
            List<string> omissions = new List<string>();

            return omissions;
        }

        /// <summary>
        /// Sets the environment variable used from Python web post calls.
        /// </summary>
        /// <param name="enable">True to set environment variable as a string formatted
        /// integer representing true. False, or a null value, to remove the environment variable.</param>
        public static void SetEkmEnvironmentVariable(bool enable)
        {
            // Passing null removes the variable from the process environment rather than setting
            // it to an empty string.
            System.Environment.SetEnvironmentVariable("EKM_JOB", enable ? "1" : null);
        }

        /// <summary>
        /// Gets whether meta-data generation should be attempted.
        /// </summary>
        /// <param name="context">The command context.</param>
        /// <returns>True if meta-data should be generated.</returns>
        public static bool CanGenerateEkmMetaData(IQueryContext context)
        {
            // True if any connection is registered or the meta-data directory already exists;
            // context must not be null, or the second check throws.
            return (ConnectionFactory.GetConnectionNames().Count > 0) ||
                Directory.Exists(context.Project.FileManager.GetEkmMetaDataDirectoryPath(false));
        }

        /// <summary>
        /// Repository synchronous download status.
        /// Used to indicate download status while busy showing the progress bar.
        /// </summary>
        internal enum StatusOnGettingChanges
        {
            /// <summary>
            /// Download in None.
            /// </summary>
            None,

            /// <summary>
            /// Download is a success.
            /// </summary>
            Succeeded,

            /// <summary>
            /// Download has failed.
            /// </summary>
            Failed,

            /// <summary>
            /// Download has been canceled.
            /// </summary>
            Canceled
        }
    }
}
