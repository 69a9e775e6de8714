// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;

namespace Melmedex.Utilities.Archives
{
    /// <summary>Unpacks an archive file into a directory.</summary>
    public partial interface IUnarchiver
    {
        DirectoryInfo DestinationDirectory { get; set; }
        FileInfo ArchiveFile { get; set; }
        bool Overwrite { get; set; }
        void Extract();
    }
}
