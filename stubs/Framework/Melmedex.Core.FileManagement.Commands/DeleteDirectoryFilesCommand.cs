// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.IO;
using Melmedex.Core.Commands;

namespace Melmedex.Core.FileManagement.Commands
{
    /// <summary>Deletes the files of a directory (and of its subdirectories, with those, where asked), and the
    /// directory itself where asked. Files that can't be deleted are listed, and the rest go on.</summary>
    public static partial class DeleteDirectoryFilesCommand
    {
        public static void InvokeAndWait(IProtectedContext context, string directory, bool includeSubdirectories, bool deleteDirectory, bool includeReadOnly, bool continueOnError, List<string> failedFiles)
        {
            if (!Directory.Exists(directory)) return;
            foreach (string file in Directory.GetFiles(directory, "*", includeSubdirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
            {
                try
                {
                    if (includeReadOnly) File.SetAttributes(file, FileAttributes.Normal);
                    File.Delete(file);
                }
                catch (System.Exception)
                {
                    if (failedFiles != null) failedFiles.Add(file);
                    if (!continueOnError) throw;
                }
            }
            if (includeSubdirectories)
                foreach (string sub in Directory.GetDirectories(directory))
                    if (Directory.GetFiles(sub, "*", SearchOption.AllDirectories).Length == 0) Directory.Delete(sub, true);
            if (deleteDirectory && Directory.GetFileSystemEntries(directory).Length == 0) Directory.Delete(directory);
        }
    }
}
