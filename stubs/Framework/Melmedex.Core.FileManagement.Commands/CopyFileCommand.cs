// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;
using Melmedex.Core.Commands;

namespace Melmedex.Core.FileManagement.Commands
{
    /// <summary>Copies a file into a directory of the project (created where missing).</summary>
    [Command("CopyFile")]
    public partial class CopyFileCommand : ICommand
    {
        [Parameter]
        public string SourceFilePath;

        [Parameter]
        public string TargetDirectoryPath;

        [Parameter(IsOptional = true)]
        public bool Overwrite;

        /// <summary>Registers the copy with the project's files.</summary>
        [Parameter(IsOptional = true)]
        public bool Register;

        public void Execute(IFullContext context)
        {
            Directory.CreateDirectory(TargetDirectoryPath);
            string target = Path.Combine(TargetDirectoryPath, Path.GetFileName(SourceFilePath));
            if (Path.GetFullPath(target) != Path.GetFullPath(SourceFilePath)) File.Copy(SourceFilePath, target, Overwrite);
            if (Register) context.Project.FileManager.RegisterFile(target, null);
        }

        /// <summary>Without a context, the session's current one.</summary>
        public static void InvokeAndWait(IProtectedContext context, string SourceFilePath, string TargetDirectoryPath, bool Overwrite, bool Register)
        {
            CopyFileCommand command = new CopyFileCommand { SourceFilePath = SourceFilePath, TargetDirectoryPath = TargetDirectoryPath, Overwrite = Overwrite, Register = Register };
            (context ?? CurrentContext.AsCommandContext).InvokeAsync(command).Wait();
        }
    }
}
