// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.FileManagement.DataObjects;

namespace Melmedex.Core.FileManagement.Commands
{
    /// <summary>Points a registered file at another place on disk; the file itself is not moved.</summary>
    [Command("SetFilePath", Namespace = "Files")]
    public partial class SetFilePathCommand : ICommand
    {
        [Parameter]
        public DataReference FileReference;

        [Parameter]
        public string FilePath;

        public void Execute(IFullContext context)
        {
            context.Project.Bind<FileReference>(FileReference).Location = FilePath;
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference FileReference, string FilePath)
        {
            return context.InvokeAsync(new SetFilePathCommand { FileReference = FileReference, FilePath = FilePath });
        }
    }
}
