// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement.Commands
{
    /// <summary>Opens a file of a registered file type: registers it with the project.</summary>
    [Command("OpenFile", Namespace = "Files")]
    public partial class OpenFileCommand : ICommand
    {
        [Parameter]
        public string FilePath;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataReference> File;

        public void Execute(IFullContext context)
        {
            Output.SetIfNotNull(File, context.Project.FileManager.RegisterFile(FilePath, null));
        }
    }
}
