// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;

namespace Melmedex.Utilities.Archives
{
    /// <summary>Unpacks a tar archive, gzip-compressed or not (through SharpZipLib).</summary>
    public partial class TarUnarchiver : IUnarchiver
    {
        private readonly TarCompressionType compression;

        public TarUnarchiver(TarCompressionType compression) { this.compression = compression; }

        public DirectoryInfo DestinationDirectory { get; set; }
        public FileInfo ArchiveFile { get; set; }
        public bool Overwrite { get; set; }

        public void Extract()
        {
            using (Stream file = ArchiveFile.OpenRead())
            using (Stream input = compression == TarCompressionType.GZip ? new GZipInputStream(file) : file)
            using (TarArchive archive = TarArchive.CreateInputTarArchive(input, Encoding.UTF8))
            {
                archive.SetKeepOldFiles(!Overwrite);
                archive.ExtractContents(DestinationDirectory.FullName);
            }
        }
    }
}
