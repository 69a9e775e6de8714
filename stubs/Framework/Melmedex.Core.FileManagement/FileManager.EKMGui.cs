// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;

namespace Melmedex.Core.FileManagement
{
    public partial class FileManager
    {
        /// <summary>The name a project has before it is first saved.</summary>
        public const string UnsavedProjectDefaultFileName = "Unsaved Project.wbpj";

        /// <summary>The folder that files imported from a repository are put in (&lt;name&gt;_files/user_files/repository), made if asked.</summary>
        public string GetRepositoryFilesDirectory(bool create)
        {
            string path = Path.Combine(ProjectFilePath == null ? RootDirectory : GetUserFilesDirectory(ProjectFilePath), "repository");
            if (create) Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>Whether the project file and its files folder are on disk (each where asked for).</summary>
        public bool AreProjectFilesOnDisk(bool bProjectFiles, bool bScratchFiles)
        {
            if (ProjectFilePath == null) return false;
            if (bProjectFiles && !File.Exists(ProjectFilePath)) return false;
            if (bScratchFiles && !Directory.Exists(GetProjectFilesDirectory(ProjectFilePath))) return false;
            return true;
        }

        /// <summary>With the repair check asked for: whether the files the project registered are all on disk (none needs repair).</summary>
        public bool AreProjectFilesOnDisk(bool bProjectFiles, bool bScratchFiles, bool bRepairCheck, IQueryContext context)
        {
            if (!AreProjectFilesOnDisk(bProjectFiles, bScratchFiles) && (bProjectFiles || bScratchFiles)) return false;
            if (!bRepairCheck) return true;
            return CurrentRepositoryFiles().GetAllDataObjects().OfType<RepositoryFileSourceEntity>().All(f => string.IsNullOrEmpty(f.FilePath) || File.Exists(f.FilePath));
        }
    }
}
