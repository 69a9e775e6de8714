// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectReporting.Queries;

namespace Melmedex.ProjectReporting.Commands
{
    /// <summary>Empties the cell's report directory of the active design point; returns the directory.</summary>
    [Command("ClearContainerReportDirectory", Namespace = "Reporting")]
    public partial class ClearContainerReportDirectoryCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public string AddinDirectoryName;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<string> DirectoryPath;

        public void Execute(IFullContext context)
        {
            string directory = GetContainerReportDirectoryQuery.InvokeAndWait(context, null, Container, AddinDirectoryName);
            if (Directory.Exists(directory)) Directory.Delete(directory, true);
            Output.SetIfNotNull(DirectoryPath, directory);
        }

        public static string InvokeAndWait(IProtectedContext context, DataContainerReference Container, string AddinDirectoryName)
        {
            var command = new ClearContainerReportDirectoryCommand { Container = Container, AddinDirectoryName = AddinDirectoryName, DirectoryPath = new Output<string>() };
            context.InvokeAsync(command).Wait();
            return command.DirectoryPath.Get();
        }
    }
}
