// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;

namespace Melmedex.Core.DataModel
{
    public partial class FileSystemChangedEventArgs
    {
        public FileSystemChangedEventArgs(WatcherChangeTypes changedType, string fullPath)
        {
            ChangedType = changedType;
            FullPath = fullPath;
        }

        public WatcherChangeTypes ChangedType { get; private set; }
        public string FullPath { get; private set; }
    }
}
