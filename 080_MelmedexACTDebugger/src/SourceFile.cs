/*
 * Wraps one file on disk for debugging. The constructor checks that the file exists, stores a
 * normalized absolute path and reads the whole text once, so Content holds the text as it was at
 * construction. Two instances are equal when their full paths match, ignoring case.
 */
using System;
using System.IO;
using Melmedex.ACT.Interfaces.Common;

namespace Melmedex.ACT.Debugger
{
    /// <summary>
    /// Source file being debugged.
    /// </summary>
    public class SourceFile : ISourceFile
    {
        private readonly string _content;
        private readonly FileInfo _fileInfo;

        public SourceFile(string filePath)
        {
            if (!File.Exists(filePath))
            {
                // The existence check uses the path as given, before it is normalized.
                throw new FileNotFoundException();
            }

            _fileInfo = new FileInfo(NormalizePath(filePath));
            _content = File.ReadAllText(FilePath);
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Indicates the path.
        /// </summary>
        public string FilePath => _fileInfo.FullName;

        /// <summary>
        /// Indicates the file name.
        /// </summary>
        public string Name => _fileInfo.Name;

        /// <summary>
        /// Indicates the folder name.
        /// </summary>
        public string FolderName => _fileInfo.Directory.Name;
        
        /// <summary>
        /// Indicates the content of the file.
        /// </summary>
        public string Content => _content;

        /// <summary>
        /// An absolute path parses as an absolute URI, and its LocalPath is used. A relative path
        /// such as a.py is resolved against the current directory. Trailing separators are then
        /// trimmed.
        /// </summary>
        private string NormalizePath(string path)
        {
            var uri = new Uri(path, UriKind.RelativeOrAbsolute);
            return Path.GetFullPath(uri.IsAbsoluteUri ? uri.LocalPath : path)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        }

        #region Equality
        public bool Equals(ISourceFile other) => FilePath.Equals(other.FilePath, StringComparison.InvariantCultureIgnoreCase);
        #endregion
    }
}
