// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;

namespace Melmedex.Utilities.Archives
{
    /// <summary>Unpacks a zip archive into a directory.</summary>
    public partial class ZipUnarchiver
    {
        public FileInfo ArchiveFile { get; set; }
        public DirectoryInfo DestinationDirectory { get; set; }

        /// <summary>The names of the archive's files ('/' between folders).</summary>
        public IEnumerable<string> ListArchiveContents()
        {
            using (var zip = new ZipFile(ArchiveFile.FullName))
                return zip.Cast<ZipEntry>().Where(e => e.IsFile).Select(e => e.Name).ToList();
        }

        public void Extract()
        {
            new FastZip().ExtractZip(ArchiveFile.FullName, DestinationDirectory.FullName, null);
        }
    }
}
