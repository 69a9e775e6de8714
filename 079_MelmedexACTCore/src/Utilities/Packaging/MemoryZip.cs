using System;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;

namespace Melmedex.ACT.Core.Utilities.Packaging
{
    /// <summary>
    /// Class that extracts to a <see cref="MemoryFolder"/>, and/or saves <see cref="MemoryFolder"/>s to a zip file.
    /// </summary>
    public class MemoryZip
    {
        /// <summary>
        /// Stored here but never read in this class.
        /// </summary>
        private readonly string _defaultVersion;
        
        /// <summary>
        /// Gets or sets the root folder of this virtual file system. Used for loading and saving archives.
        /// </summary>
        public MemoryFolder RootFolder { get; set; }

        /// <summary>
        /// Gets the version.
        /// </summary>
        public string Version { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MemoryZip"/> class,
        /// with an optional default version.
        /// </summary>
        public MemoryZip(string defaultVersion = null)
        {
            // The root has an empty name, which shows up in the path it builds for each file when
            // saving.
            RootFolder = new MemoryFolder("");
            _defaultVersion = defaultVersion;
        }

        /// <summary>
        /// Loads an archive from a file, populating the <see cref="MemoryFolder"/>.
        /// </summary>
        /// <param name="filename">The name of the file to open.</param>
        /// <param name="reset">Reset the currently loaded root folder, or use it and add files in it</param>
        public void Load(string filename, bool reset = true)
        {
            if (reset)
                RootFolder = new MemoryFolder("");

            if (!File.Exists(filename))
            {
                // A missing file is not an error: the root is simply left empty when reset, or
                // unchanged otherwise.
                return;
            }

            using (var underlyingFileStream = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                using (var s = new ZipFile(underlyingFileStream))
                {
                    foreach (ZipEntry entry in s)
                    {
                        // Directory entries are skipped; folders are only created as parents of
                        // files, so empty folders in the archive are lost.
                        if (entry.IsDirectory)
                            continue;
                        // Entries with a ".." segment or a ':' are skipped without notice, so no
                        // entry name can climb out of the root or carry a drive prefix.
                        if (!IsEntryNameWithinRoot(entry.Name))
                            continue;
                        byte[] data = null;
                        using (var strm = s.GetInputStream(entry))
                        {
                            using (var ms = new MemoryStream())
                            {
                                strm.CopyTo(ms);
                                // GetBuffer avoids a copy when the buffer is exactly full;
                                // otherwise only the first Length bytes are copied into a new
                                // array.
                                byte[] buf = ms.GetBuffer();
                                if (buf.Length == ms.Length) // We're lucky!
                                {
                                    data = buf;
                                }
                                else
                                {
                                    data = new byte[ms.Length];
                                    Array.Copy(buf, data, ms.Length);
                                }
                            }
                        }
                        // Entries that share a path are each added as separate files, because
                        // CreateAllPathToFile never replaces one.
                        RootFolder.CreateAllPathToFile(entry.Name, data);
                    }
                }
            }

        }

        private static bool IsEntryNameWithinRoot(string name)
        {
            foreach (string part in name.Split('/', '\\'))
            {
                if (part == ".." || part.IndexOf(':') >= 0)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Saves the virtual file system to a zip file.
        /// </summary>
        /// <param name="filename">The filename to save to.</param>
        /// <param name="version">Version of the zip.</param>
        public void Save(string filename, string version = null)
        {
            // Try to create the folder to save in.
            string folder = Path.GetDirectoryName(filename);
            // GetDirectoryName returns an empty string for a bare file name, and CreateDirectory
            // throws on an empty string.
            if (!string.IsNullOrEmpty(folder)) Directory.CreateDirectory(folder);

            // Create the zip file stream
            using (var underlyingFileStream = new FileStream(filename, FileMode.Create, FileAccess.Write))
            {
                using (var s = new ZipOutputStream(underlyingFileStream))
                {
                    // continue for each file
                    foreach (MemoryFile file in RootFolder.GetAllFilesRecursively())
                    {
                        // Each MemoryFile's Data is read through a stream that wraps the byte
                        // array, not a copy of it.
                        using (var inputStream = new MemoryStream(file.Data))
                        {
                            // create zip entry
                            var entry = new ZipEntry(ZipEntry.CleanName(file.GetFullPath()));
                            // Files are written in GetAllFilesRecursively order; empty folders are
                            // not written to the archive.
                            s.PutNextEntry(entry);
                            // copy stream from file
                            inputStream.CopyTo(s);
                            // close the file in the zip stream
                            s.CloseEntry();
                        }
                    }
                }
            }
        }
    }
}
