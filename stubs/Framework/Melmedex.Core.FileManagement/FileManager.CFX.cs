// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.FileManagement.DataObjects;
using Melmedex.Utilities;

namespace Melmedex.Core.FileManagement
{
    public partial class FileManager
    {
        /// <summary>Where the registered file is on disk.</summary>
        public string GetPhysicalFilePath(IQueryContext context, DataReference file)
        {
            return FileSystem.GetPhysicalFilePath(((FileReference)project.GetDataObject(file)).Location);
        }

        /// <summary>Copies the files into the project's backup directory, keeping them in place.</summary>
        public void BackupFiles(IEnumerable<string> paths)
        {
            foreach (string path in paths) BackupFile(path);
        }

        /// <summary>Copies the registered files into the project's backup directory.</summary>
        public void BackupFiles(DataReferenceSet files)
        {
            BackupFiles(files.Select(f => ((FileReference)project.GetDataObject(f)).Location).ToList());
        }
    }
}
