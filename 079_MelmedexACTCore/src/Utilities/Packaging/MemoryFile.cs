using System;
using Melmedex.ACT.Core.Utilities;
using System.IO;
using System.Text;

namespace Melmedex.ACT.Core.Utilities.Packaging
{
    /// <summary>
    /// Represents a file stored in memory.
    /// </summary>
    public class MemoryFile : MemoryEntity
    {
        /// <summary>
        /// Constructor for a file that already has a name.
        /// </summary>
        /// <param name="name">The name of the file.</param>
        /// <param name="data">The binary content of the file.</param>
        public MemoryFile(string name, byte[] data): base(name)
        {
            // The array is kept by reference, not copied.
            Data = data;
        }

        /// <summary>
        /// Constructor for a file that already has a name.
        /// </summary>
        /// <param name="name">The name of the file.</param>
        /// <param name="content">A string representing this file.</param>
        /// <param name="encoding">Text encoding if other than ASCII.</param>
        public MemoryFile(string name, string content, Encoding encoding = null) :
            this(name, PackagingUtils.GetBytesFromString(content, encoding))
        {
        }

        /// <summary>
        /// Binary content of the file.
        /// </summary>
        public byte[] Data { get; set; }

        /// <summary>
        /// Save the file into a folder (persist it in the operating system).
        /// </summary>
        /// <param name="parentFolderPath">Folder to write into.</param>
        /// <returns>Full path of the persisted file.</returns>
        public override string SaveInFolder(string parentFolderPath)
        {
            // If Name is an absolute path, Path.Combine returns Name alone and ignores the folder.
            string filePath = Path.Combine(parentFolderPath, Name);
            SaveTo(filePath);
            return filePath;
        }

        /// <summary>
        /// Save the file into a complete path (including filename) (persist it in the operating system).
        /// </summary>
        /// <param name="path">Full path to write into.</param>
        public override void SaveTo(string path)
        {
            // GetDirectoryName returns an empty string or null for a bare file name or a root, so
            // in those cases no folder is created and the file is written relative to the current
            // directory.
            string directory = Path.GetDirectoryName(path);
            if (!String.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }

            // Overwrites an existing file. A null Data throws an ArgumentNullException.
            File.WriteAllBytes(path, Data);
        }

        /// <summary>
        /// Mime type of the file.
        /// </summary>
        public string MimeType
        {
            get
            {
                return Melmedex.ACT.Core.Utilities.MimeType.GetMimeType(Name);
            } 
        }

        /// <summary>
        /// Access the folder the file belongs to.
        /// </summary>
        /// <returns>The folder the file belongs to.</returns>
        public override MemoryFolder GetFolder()
        {
            return Parent;
        }

        /// <summary>
        /// Clone function. Clone the file, not the folder.
        /// </summary>
        /// <returns>The new file clone.</returns>
        public override MemoryEntity Clone()
        {
            // The clone shares the same byte array and has no parent folder, so writing into the
            // array's contents affects both files.
            return new MemoryFile(Name, Data);
        }
    }
}
