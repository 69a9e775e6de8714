// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.Core.Persistence.Commands
{
    /// <summary>Archives the project directory into one zip file; the user's files, the design points other than the
    /// current one and the files outside the project only where asked.</summary>
    [Command("Archive", Namespace = "Project")]
    public partial class ArchiveCommand : ICommand
    {
        [Parameter] public string FilePath;
        [Parameter(IsOptional = true)] public bool IncludeUserFiles;
        [Parameter(IsOptional = true)] public bool IncludeDesignPointFiles;
        [Parameter(IsOptional = true)] public bool IncludeExternalFiles;
        [Parameter(IsOptional = true)] public bool StopIfRepairNeeded;

        public void Execute(IFullContext context)
        {
            var files = context.Project.FileManager;
            if (StopIfRepairNeeded && files.HasFilesToRepair()) throw new InvalidOperationException("Files of the project need repair; the project is not archived.");
            string root = Path.GetFullPath(files.RootDirectory);
            string archive = Path.GetFullPath(FilePath);
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(archive)))
            {
                foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories).Where(f => Path.GetFullPath(f) != archive))
                {
                    string relative = file.Substring(root.Length).TrimStart(Path.DirectorySeparatorChar);
                    string top = relative.Split(Path.DirectorySeparatorChar)[0];
                    if (!IncludeUserFiles && top == "user_files") continue;
                    if (!IncludeDesignPointFiles && top.StartsWith("dp") && top != files.DesignPointWorkDirectoryName && relative.Contains(Path.DirectorySeparatorChar)) continue;
                    Add(zip, file, relative.Replace(Path.DirectorySeparatorChar, '/'));
                }
                if (IncludeExternalFiles)
                    foreach (string file in files.CurrentFiles.Select(f => (string)context.Project.GetProperty(f, "Location"))
                        .Where(f => File.Exists(f) && !Path.GetFullPath(f).StartsWith(root)))
                        Add(zip, file, "external_files/" + Path.GetFileName(file));
            }
        }

        private static void Add(ZipOutputStream zip, string file, string name)
        {
            zip.PutNextEntry(new ZipEntry(name));
            using (FileStream input = File.OpenRead(file)) input.CopyTo(zip);
            zip.CloseEntry();
        }

        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, string FilePath, bool IncludeUserFiles,
            bool IncludeDesignPointFiles, bool IncludeExternalFiles, bool StopIfRepairNeeded)
        {
            context.InvokeAsync(progressMonitor, new ArchiveCommand
            {
                FilePath = FilePath, IncludeUserFiles = IncludeUserFiles, IncludeDesignPointFiles = IncludeDesignPointFiles,
                IncludeExternalFiles = IncludeExternalFiles, StopIfRepairNeeded = StopIfRepairNeeded
            }).Wait();
        }
    }
}
