// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.FileManagement
{
    /// <summary>Where a file imported from a repository comes from: the server, its workspace and the file's path there.</summary>
    public partial class RepositoryFileInfo
    {
        public RepositoryFileInfo(string server, string workspace, string repositoryPath)
        {
            Server = server;
            Workspace = workspace;
            RepositoryPath = repositoryPath;
        }

        public string Server { get; private set; }
        public string Workspace { get; private set; }
        public string RepositoryPath { get; private set; }

        /// <summary>The file's full name: server/workspace/path.</summary>
        public string QualifiedFilePath { get { return Server + "/" + Workspace + RepositoryPath; } }

        /// <summary>The qualified path, shortened at its start to at most the given length.</summary>
        public string GetShortPath(int length)
        {
            string path = QualifiedFilePath;
            return path.Length <= length ? path : "..." + path.Substring(path.Length - length + 3);
        }
    }
}
