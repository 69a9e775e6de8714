// Stand-in of the host framework (see README): written from part 017's calls.
using System.Collections.Generic;
using System.IO;

namespace Melmedex.Utilities.Archives
{
    /// <summary>Files and directories (each with all it holds) to put in an archive.</summary>
    public class FileSet
    {
        private readonly List<string> _files = new List<string>();

        /// <param name="caseSensitive">Whether two paths differing in case are two files.</param>
        public FileSet(bool caseSensitive)
        {
            CaseSensitive = caseSensitive;
        }

        public bool CaseSensitive { get; private set; }

        public void AddFile(string path) { _files.Add(Path.GetFullPath(path)); }

        public void AddDirectory(string path)
        {
            foreach (string file in Directory.GetFiles(path, "*", SearchOption.AllDirectories)) AddFile(file);
        }

        /// <summary>The full paths of the files, in the order added.</summary>
        public IEnumerable<string> Files { get { return _files; } }
    }
}
