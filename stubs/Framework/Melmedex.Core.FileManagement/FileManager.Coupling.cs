// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.FileManagement
{
    public partial class FileManager
    {
        public void BackupFiles(IEnumerable<string> paths)
        {
            foreach (string path in paths) BackupFile(path);
        }
    }
}
