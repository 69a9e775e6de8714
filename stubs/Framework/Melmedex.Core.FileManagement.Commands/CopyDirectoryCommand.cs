// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;

namespace Melmedex.Core.FileManagement.Commands
{
    /// <summary>Copies the files of a directory (those matching the given names or patterns, all where none are given) to another.</summary>
    public static partial class CopyDirectoryCommand
    {
        public static void InvokeAndWait(IProtectedContext context, string source, string destination, bool overwrite, bool recursive, bool createDestination, IEnumerable<string> filesToCopy, IEnumerable<string> filesToSkip)
        {
            if (!Directory.Exists(source)) return;
            if (createDestination) Directory.CreateDirectory(destination);
            IEnumerable<string> files = filesToCopy == null ? Directory.GetFiles(source) : filesToCopy.SelectMany(p => Directory.GetFiles(source, p)).Distinct();
            foreach (string file in files.Where(f => filesToSkip == null || !filesToSkip.Contains(Path.GetFileName(f))))
            {
                string target = Path.Combine(destination, Path.GetFileName(file));
                if (overwrite || !File.Exists(target)) File.Copy(file, target, true);
            }
            if (!recursive) return;
            foreach (string directory in Directory.GetDirectories(source))
                InvokeAndWait(context, directory, Path.Combine(destination, Path.GetFileName(directory)), overwrite, true, true, filesToCopy, filesToSkip);
        }
    }
}
