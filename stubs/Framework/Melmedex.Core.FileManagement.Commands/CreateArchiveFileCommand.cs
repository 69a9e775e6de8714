// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using Melmedex.Core.Commands;

namespace Melmedex.Core.FileManagement.Commands
{
    /// <summary>
    /// Writes a zip archive of the given files and folders; entries are named by their path relative to the root folder.
    /// </summary>
    [Command("CreateArchiveFile", Namespace = "Files")]
    public partial class CreateArchiveFileCommand : ICommand
    {
        [Parameter] public string ArchivePath;
        [Parameter] public string RootFolder;
        [Parameter(IsOptional = true)] public List<string> Files;
        [Parameter(IsOptional = true)] public List<string> Folders;
        [Parameter(IsOptional = true)] public bool IncludeHiddenFiles;
        [Parameter(IsOptional = true)] public bool Overwrite;

        public void Execute(IFullContext context)
        {
            if (File.Exists(ArchivePath))
            {
                if (!Overwrite) throw new IOException("The archive exists: " + ArchivePath);
                File.Delete(ArchivePath);
            }
            var entries = new List<string>(Files ?? new List<string>());
            foreach (string folder in Folders ?? new List<string>())
                foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
                    if (!entries.Contains(file) && (IncludeHiddenFiles || (File.GetAttributes(file) & FileAttributes.Hidden) == 0)) entries.Add(file);
            using (ZipFile zip = ZipFile.Create(ArchivePath))
            {
                zip.BeginUpdate();
                foreach (string file in entries)
                    zip.Add(file, GetRelativePath(RootFolder, file));
                zip.CommitUpdate();
            }
        }

        private static string GetRelativePath(string root, string file)
        {
            string full = Path.GetFullPath(file);
            string prefix = Path.GetFullPath(root).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return (full.StartsWith(prefix) ? full.Substring(prefix.Length) : Path.GetFileName(full)).Replace('\\', '/');
        }

        public static void InvokeAndWait(IProtectedContext context, string archivePath, string rootFolder, List<string> files, List<string> folders, bool includeHiddenFiles, bool overwrite)
        {
            context.InvokeAsync(new CreateArchiveFileCommand { ArchivePath = archivePath, RootFolder = rootFolder, Files = files, Folders = folders, IncludeHiddenFiles = includeHiddenFiles, Overwrite = overwrite }).Wait();
        }
    }
}
