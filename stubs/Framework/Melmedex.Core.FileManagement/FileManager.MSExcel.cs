// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.DataObjects;

namespace Melmedex.Core.FileManagement
{
    public partial class FileManager
    {
        /// <summary>The directory of the files shared by all design points.</summary>
        public static string GetGlobalDesignPointDirectoryName() { return "global"; }

        /// <summary>A system's directory under a design point directory of the project (created on request).</summary>
        public string GetSystemDirectoryPath(string designPointDirectoryName, string systemDirectoryName, bool create)
        {
            string path = Path.Combine(RootDirectory, designPointDirectoryName, systemDirectoryName);
            if (create) Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>The project's scratch directory (created on request).</summary>
        public string GetProjectTemporaryDirectoryPath()
        {
            string path = Path.Combine(RootDirectory, "_ProjectScratch");
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>The project has one design point here, the base one, and it is the active one.</summary>
        public bool IsBaseDesignPointActive() { return DesignPointWorkDirectoryName == "dp0"; }

        /// <summary>The registered file at that path, or null.</summary>
        public DataReference GetRegisteredFile(string path)
        {
            lock (files)
            {
                FileReference file = files.GetDataObjectsByType<FileReference>().FirstOrDefault(f => f.Location == Path.GetFullPath(path));
                return file == null ? null : file.GetDataReference();
            }
        }

        /// <summary>The registered files associated with the container.</summary>
        public List<DataReference> GetFilesForContainer(DataContainerReference container)
        {
            lock (files) return files.GetDataObjectsByType<FileReference>().Where(f => f.Containers.Contains(container)).Select(f => f.GetDataReference()).ToList();
        }
    }
}
