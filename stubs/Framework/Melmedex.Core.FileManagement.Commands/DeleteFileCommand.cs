// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.FileManagement.DataObjects;

namespace Melmedex.Core.FileManagement.Commands
{
    /// <summary>Deletes a file of the project, given by its reference or its path, and unregisters it.</summary>
    [Command("DeleteFile")]
    public partial class DeleteFileCommand : ICommand
    {
        [Parameter(IsOptional = true)]
        public DataReference File;

        [Parameter(IsOptional = true)]
        public string FilePath;

        /// <summary>Only unregisters it, the file stays on disk.</summary>
        [Parameter(IsOptional = true)]
        public bool KeepOnDisk;

        /// <summary>Keeps a backup copy of the file.</summary>
        [Parameter(IsOptional = true)]
        public bool Backup;

        /// <summary>A file that is not there is no error.</summary>
        [Parameter(IsOptional = true)]
        public bool IgnoreMissing;

        public void Execute(IFullContext context)
        {
            string path = File != null ? ((FileReference)context.Project.GetDataObject(File)).Location : Path.GetFullPath(FilePath);
            if (!System.IO.File.Exists(path) && !IgnoreMissing) throw new FileNotFoundException("No file " + path + ".", path);
            DataReference registered = File ?? context.Project.FileManager.CurrentFiles.FirstOrDefault(f => ((FileReference)context.Project.GetDataObject(f)).Location == path);
            if (Backup && System.IO.File.Exists(path)) context.Project.FileManager.BackupFile(path);
            if (registered != null) context.Project.FileManager.UnregisterFile(registered, false);
            if (!KeepOnDisk && System.IO.File.Exists(path)) System.IO.File.Delete(path);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference File, string FilePath, bool KeepOnDisk, bool Backup, bool IgnoreMissing)
        {
            DeleteFileCommand command = new DeleteFileCommand { File = File, FilePath = FilePath, KeepOnDisk = KeepOnDisk, Backup = Backup, IgnoreMissing = IgnoreMissing };
            (context ?? CurrentContext.AsCommandContext).InvokeAsync(command).Wait();
        }
    }
}
