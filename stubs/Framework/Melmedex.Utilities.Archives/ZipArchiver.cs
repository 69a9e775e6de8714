// Stand-in of the host framework (see README): written from part 017's calls.
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Melmedex.Utilities.Archives
{
    /// <summary>Packs a set of files into a zip archive, their entry names relative to a base directory.</summary>
    public class ZipArchiver
    {
        public string BaseDirectory { get; set; }
        public FileSet Files { get; set; }
        public FileInfo ArchiveFile { get; set; }
        public int CompressionLevel { get; set; }

        /// <summary>Whether directories with no file are kept as entries (the file set lists files only).</summary>
        public bool IncludeEmptyDirectories { get; set; }

        public void Compress(int compressionLevel)
        {
            string root = Path.GetFullPath(BaseDirectory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            using (var zip = new ZipOutputStream(File.Create(ArchiveFile.FullName)))
            {
                zip.SetLevel(compressionLevel);
                foreach (string file in Files.Files)
                {
                    if (!file.StartsWith(root, StringComparison.Ordinal)) throw new ArgumentException(file + " is not under " + root);
                    zip.PutNextEntry(new ZipEntry(file.Substring(root.Length).Replace(Path.DirectorySeparatorChar, '/')));
                    using (FileStream input = File.OpenRead(file)) input.CopyTo(zip);
                    zip.CloseEntry();
                }
            }
        }
    }
}
