using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.EKM.Commands;

namespace Melmedex.EKM.IO
{
    /// <summary>
    /// Carries out the batch EKM facade's calls on a project archive (.wbpz) in the session the
    /// script runs in, through the EKM commands.
    /// </summary>
    internal class ProjectBuilder : IDisposable
    {
        /// <summary>
        /// The archive the facade was made for.
        /// </summary>
        public string ArchiveFilePath { get; private set; }

        public ProjectBuilder(string wbpzFilePath)
        {
            ArchiveFilePath = wbpzFilePath;
        }

        /// <summary>
        /// Uploads the archive to the repository folder and returns once the upload has ended.
        /// </summary>
        public void UploadToRepositoryAndWait(string archiveFilePath, string repositoryFolderPath,
            bool getExclusiveControl, bool placeUnderVersionControl, bool checkout, string comments, bool overwriteRecord)
        {
            UploadToRepositoryInvoker.InvokeAndWait(CurrentContext.AsCommandContext, new List<string> { archiveFilePath }, repositoryFolderPath,
                getExclusiveControl, placeUnderVersionControl, checkout, comments, overwriteRecord, false, false, false, false);
        }

        /// <summary>
        /// Starts the upload of the archive to the repository folder and returns without waiting for it.
        /// </summary>
        public void UploadToRepository(string archiveFilePath, string repositoryFolderPath,
            bool getExclusiveControl, bool placeUnderVersionControl, bool checkout, string comments, bool overwriteRecord)
        {
            UploadToRepositoryInvoker.InvokeAsync(CurrentContext.AsCommandContext, new List<string> { archiveFilePath }, repositoryFolderPath,
                getExclusiveControl, placeUnderVersionControl, checkout, comments, overwriteRecord, false, false, false, false);
        }

        public void Dispose()
        {
        }
    }
}
