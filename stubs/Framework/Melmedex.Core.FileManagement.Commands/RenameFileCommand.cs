// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.FileManagement.DataObjects;

namespace Melmedex.Core.FileManagement.Commands
{
    /// <summary>Renames a registered file on disk, in its directory or a new one.</summary>
    [Command("RenameFile", Namespace = "Files")]
    public partial class RenameFileCommand : ICommand
    {
        [Parameter]
        public DataReference FileReference;

        [Parameter(IsOptional = true)]
        public string NewDirectory;

        [Parameter]
        public string NewName;

        [Parameter(IsOptional = true)]
        public bool? Overwrite;

        public void Execute(IFullContext context)
        {
            FileReference file = context.Project.Bind<FileReference>(FileReference);
            string target = Path.Combine(NewDirectory ?? Path.GetDirectoryName(file.Location), NewName);
            if (target == file.Location)
                return;
            if (File.Exists(target) && Overwrite == true)
                File.Delete(target);
            if (File.Exists(file.Location))
                File.Move(file.Location, target);
            file.Location = target;
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference FileReference, string NewDirectory, string NewName, bool? Overwrite)
        {
            context.InvokeAsync(new RenameFileCommand { FileReference = FileReference, NewDirectory = NewDirectory, NewName = NewName, Overwrite = Overwrite }).Wait();
        }
    }
}
