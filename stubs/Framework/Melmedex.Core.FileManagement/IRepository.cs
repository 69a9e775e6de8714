// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.FileManagement
{
    /// <summary>What the host asks of a repository that project files come from (registered with
    /// Factory&lt;IRepository&gt; under RepositoryFileSourceEntity.RepositoryRegistrationName). File information
    /// goes in and out as XML with the repository reference fields.</summary>
    public interface IRepository
    {
        bool DownloadRepositoryFile(CancellationWatcher userCancellation, string fileInfoString, string destinationPath, out DateTime modifiedTime);

        void DownloadRepositoryFiles(CancellationWatcher userCancellation, string fileInfoList, out string returnFileInfoList);

        void GetRepositoryFileLastModifiedTimes(CancellationWatcher userCancellation, string fileInfoList, out string returnFileInfoList);
    }
}
