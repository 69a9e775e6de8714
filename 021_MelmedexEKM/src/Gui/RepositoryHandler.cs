namespace Melmedex.EKM.Gui
{
    using System;
    using System.Collections.Generic;
    using Melmedex.EKM.Models;
    using Melmedex.Utilities.Sdk;
    using Melmedex.Core;
    using Melmedex.Core.FileManagement;
    using Melmedex.Utilities;
    using Melmedex.EKM.Dialogs;
    using com.melmedex.ingress.client.api;
    using Melmedex.UI.Dialogs;


    ///<summary>
    /// Implementation of the IRepository interface.
    /// </summary>
    public class RepositoryHandler : IRepository
    {
        #region IRepository Members

        /// <summary>
        /// Download file from Repository. 
        /// </summary>
        /// <param name="userCancellation">Pass in watcher. Best effort implementation.</param>
        /// <param name="fileInfoString">File info string in xml format with repository reference fields.</param>
        /// <param name="destinationPath">File destination.</param>
        /// <param name="modifiedTime">File modified time based on last update to the repository file.</param>
        /// <returns>True if file is downloaded. False if user cancellation detected after some downloading.</returns>
        [Published]
        public bool DownloadRepositoryFile(
            CancellationWatcher userCancellation, string fileInfoString, string destinationPath, out DateTime modifiedTime)
        {
            // Callers get a default DateTime whenever false is returned before the download.
            modifiedTime = new DateTime();

            RepositoryFile repositoryFile = RepositoryFile.FromString(fileInfoString);
            if (null == repositoryFile)
            {
                return false;
            }

            // With a linked project, files from any other server or workspace are refused, so that
            // the open connection stays on the project's repository.
            if (RepositoryModel.Instance.Setting.Exist)
            {
                // Ensure that the repository file is from the same database and workspace that we have now in RepositoryReference.
                if (RepositoryModel.Instance.Setting.Server != repositoryFile.Server ||
                    RepositoryModel.Instance.Setting.Workspace != repositoryFile.Workspace)
                {
                    return false;
                }
            }

            if (false == GuiUtility.OpenConnection(repositoryFile.Server, repositoryFile.Workspace, null))
            {
                return false;
            }

            // Any exception from Download, such as a file missing in the repository or an
            // unwritable destination, reaches the caller.
            return this.Download(repositoryFile.RepositoryPath, destinationPath, out modifiedTime);
        }

        /// <summary>
        /// Download file from Repository. 
        /// </summary>
        /// <param name="userCancellation">Pass in watcher. Best effort implementation.</param>
        /// <param name="fileInfoList">Files to download information pass in xml format with repository reference fields.</param>
        /// <param name="returnFileInfoList">Downloaded files information returned in xml format with repository reference fields and message.</param>
        [Published]
        public void DownloadRepositoryFiles(
            CancellationWatcher userCancellation, string fileInfoList, out string returnFileInfoList)
        {
            List<RepositoryFile> fileList = RepositoryFile.FromMultipleString(fileInfoList);
            returnFileInfoList = this.RefreshFiles(fileList, true);
        }

        /// <summary>
        /// Get the last modified time of the file in the repository. 
        /// </summary>
        /// <param name="userCancellation">Pass in watcher.</param>
        /// <param name="fileInfoList">Files to check last modified time pass in xml format with repository reference fields.</param>
        /// <param name="returnFileInfoList">Files with checked last modified times returned in xml format with repository reference fields and message.</param>
        [Published]
        public void GetRepositoryFileLastModifiedTimes(
            CancellationWatcher userCancellation, string fileInfoList, out string returnFileInfoList)
        {
            List<RepositoryFile> fileList = RepositoryFile.FromMultipleString(fileInfoList);
            returnFileInfoList = this.RefreshFiles(fileList, false);
        }

        #endregion IRepository Members

        /// <summary>
        /// Refresh the modified times of the files attribute of the list, if download is true, downloads files.
        /// </summary>
        /// <param name="list">List of files to check modified times and download if true.</param>
        /// <param name="download">Whether to download the files.</param>
        /// <returns>xml format file list with return messages.</returns>
        string RefreshFiles(IEnumerable<RepositoryFile> list, bool download)
        {
            // Builds one entry per input file with a message; files that fail are still listed,
            // with an empty ModifiedTime and the reason.
            string returnString = "<fileInfoList>";
            foreach (RepositoryFile repositoryFile in list)
            {
                RepositoryFile returnRepositoryFile = new RepositoryFile(repositoryFile);
                // Cleared first so that an entry is left without a time unless the repository
                // lookup succeeds.
                returnRepositoryFile.ModifiedTime = string.Empty;

                if (RepositoryModel.Instance.Setting.Exist)
                {
                    if (repositoryFile.Server != RepositoryModel.Instance.Setting.Server ||
                        repositoryFile.Workspace != RepositoryModel.Instance.Setting.Workspace)
                    {
                        returnString = returnString + returnRepositoryFile.ToXmlString(Core.Locale.Message.Format("Not from the same repository as project {0}.", repositoryFile.RepositoryPath)) + "\n";
                        continue;
                    }
                }

                // First check if credentials are saved.  If not, report an error (This is silent, during open, so the user can't sign in)
                ConnectionDetails connectionDetails = ConnectionFactory.FindConnection(repositoryFile.Server, repositoryFile.Workspace); 
                // This runs silently during open, where no sign-in can be shown, so the file is
                // skipped unless the connection is already open or has saved credentials.
                if (false == RepositoryModel.Instance.IsConnectionOpen( connectionDetails.GetName()) && false == connectionDetails.HasSavedCredentials())
                {
                    string message = Melmedex.Core.Locale.Message.Format("Connection credentials not saved for: {0}.", connectionDetails.GetName() + repositoryFile.RepositoryPath);
                    returnString = returnString + returnRepositoryFile.ToXmlString(message) + "\n";
                    GuiUtility.PublishExceptionAsWarning(new ArgumentNullException(), message);
                    continue;
                }
                
                // Connect to the server
                bool connected = GuiUtility.OpenConnection(repositoryFile.Server, repositoryFile.Workspace, null);
                if (false == connected)
                {
                    returnString = returnString + returnRepositoryFile.ToXmlString(Core.Locale.Message.Format("Connection failed for {0}.", repositoryFile.RepositoryPath)) + "\n";
                    continue;
                }

                string message2 = string.Empty;
                try
                {
                    // Refresh the last modified time.
                    DateTime lastModified = RepositoryModel.Instance.Repository.GetLastModifiedDate(repositoryFile.RepositoryPath);
                    // time format
                    returnRepositoryFile.ModifiedTime = lastModified.ToUniversalTime().ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff'Z'");

                    if (download)
                    {
                        // The time read above stays in the entry; the one passed out by Download
                        // is not used.
                        Download(repositoryFile.RepositoryPath, repositoryFile.DestinationPath, out lastModified);   
                    }
                }
                catch (Exception)
                {
                    // Covers a failed download as well as a failed time lookup, and the entry
                    // keeps any time already set.
                    message2 = Core.Locale.Message.Format("Failed to check version for {0}.", repositoryFile.RepositoryPath);
                }

                // Unlike the skipped entries above, this one is added without a trailing newline.
                returnString += returnRepositoryFile.ToXmlString(message2);
            }
            returnString = returnString + "</fileInfoList>";

            return returnString;
        }

        bool Download(string repositoryPath, string destinationPath, out DateTime modifiedTime)
        {
            modifiedTime = new DateTime();

            if (string.IsNullOrEmpty(repositoryPath))
            {
                return false;
            }

            // A path naming either a file or a folder is accepted.
            if (false == RepositoryModel.Instance.Repository.DoesFileExist(repositoryPath) &&
                false == RepositoryModel.Instance.Repository.DoesFolderExist(repositoryPath))
            {
                throw new InvalidFileOperationException(Core.Locale.Message.Format(
                    "Failed to download {0} since it does not exist in the repository.", repositoryPath));
            }

            if (string.IsNullOrEmpty(destinationPath))
            {
                return false;
            }

            // Get modified time before downloading file.
            modifiedTime = RepositoryModel.Instance.Repository.GetLastModifiedDate(repositoryPath);

            string actualPath = Repository.GetActualPath(repositoryPath);

            if (false == FileSystem.CreateDirectoryIfNeededAndCheckWritibility(destinationPath))
            {
                throw new System.IO.DirectoryNotFoundException("Destination directory not found or created.");
            }

            List<string> downloadPathList = new List<string>(1);
            downloadPathList.Add(actualPath);

            // Register for possible cancel.
            FileTransferEventAdapter.Instance.Type = FileTransferEventType.UserCustomDownload;
            RepositoryModel.Instance.Repository.DataManager.Download(
                downloadPathList, destinationPath, true, FileTransferEventAdapter.Instance);

            return true;
        }
    }
}
