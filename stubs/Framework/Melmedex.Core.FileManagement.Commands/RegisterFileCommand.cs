// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement.Commands
{
    /// <summary>Registers a file with the project, used by the data object Owner.</summary>
    [Command("RegisterFile", Namespace = "Files")]
    public partial class RegisterFileCommand : ICommand
    {
        [Parameter]
        public string FilePath;

        [Parameter(IsOptional = true)]
        public DataReference FileType;

        [Parameter(IsOptional = true)]
        public DataReference Owner;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataReference> File;

        public void Execute(IFullContext context)
        {
            // A file imported from a repository is registered by its RepositoryFileSource entity, given as its type.
            string path = FilePath ?? ((RepositoryFileSourceEntity)context.Project.GetDataObject(FileType)).FilePath;
            DataReference file = context.Project.FileManager.RegisterFile(path, Owner);
            if (FilePath != null && FileType != null) ((DataObjects.FileReference)context.Project.GetDataObject(file)).FileType = FileType;
            Output.SetIfNotNull(File, file);
        }

        public static DataReference InvokeAndWait(IProtectedContext context, string FilePath, DataReference FileType, DataReference Owner)
        {
            RegisterFileCommand command = new RegisterFileCommand { FilePath = FilePath, FileType = FileType, Owner = Owner, File = new Output<DataReference>() };
            context.InvokeAsync(command).Wait();
            return command.File.Get();
        }
    }
}
