// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement.Commands
{
    /// <summary>Removes a file from the project, deleting it on disk only when DeleteFile asks it (ForceDelete alone keeps it).</summary>
    [Command("UnregisterFile", Namespace = "Files")]
    public partial class UnregisterFileCommand : ICommand
    {
        [Parameter]
        public DataReference Reference;

        [Parameter(IsOptional = true)]
        public bool DeleteFile;

        [Parameter(IsOptional = true)]
        public bool ForceDelete;

        public void Execute(IFullContext context)
        {
            context.Project.FileManager.UnregisterFile(Reference, DeleteFile);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference reference, bool deleteFile, bool forceDelete)
        {
            context.InvokeAsync(new UnregisterFileCommand { Reference = reference, DeleteFile = deleteFile, ForceDelete = forceDelete }).Wait();
        }
    }
}
