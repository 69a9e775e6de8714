// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement.Commands
{
    /// <summary>Registers the files of a directory and its subdirectories that match the wildcards.</summary>
    [Command("RegisterDirectory", Namespace = "Files")]
    public partial class RegisterDirectoryCommand : ICommand
    {
        [Parameter]
        public string DirectoryPath;

        [Parameter(IsOptional = true)]
        public List<string> Wildcards;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataReferenceSet> Files;

        public void Execute(IFullContext context)
        {
            DataReferenceSet files = new DataReferenceSet();
            var paths = new SortedSet<string>();
            foreach (string wildcard in Wildcards ?? new List<string> { "*" })
                paths.UnionWith(Directory.GetFiles(DirectoryPath, wildcard, SearchOption.AllDirectories));
            foreach (string path in paths)
                files.Add(RegisterFileCommand.InvokeAndWait(context, path, null, null));
            Output.SetIfNotNull(Files, files);
        }

        public static DataReferenceSet InvokeAndWait(IProtectedContext context, string DirectoryPath, List<string> Wildcards)
        {
            var command = new RegisterDirectoryCommand { DirectoryPath = DirectoryPath, Wildcards = Wildcards, Files = new Output<DataReferenceSet>() };
            context.InvokeAsync(command).Wait();
            return command.Files.Get();
        }
    }
}
