using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ForteAddin.Queries
{
    /// <summary>Whether the Forte setup cell's run goes on: 1 while its RUNNING marker is in the run's folder (where the
    /// launch waits on it) and the run has written neither COMPLETE nor STOPPED, else 0.</summary>
    [Query("GetSolutionStatus")]
    public class GetSolutionStatus : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<int> Status;

        public void Execute(IQueryContext context)
        {
            string folder = Path.Combine(Addin.GetForteSetupDirPath("ForteProject.analysis", CurrentContext.AsCommandContext, Container), "Nominal");
            bool running = File.Exists(Path.Combine(folder, "RUNNING")) && !File.Exists(Path.Combine(folder, "COMPLETE")) && !File.Exists(Path.Combine(folder, "STOPPED"));
            Output.SetIfNotNull(Status, running ? 1 : 0);
        }

        public static int InvokeAndWait(DataContainerReference Container)
        {
            var query = new GetSolutionStatus { Container = Container, Status = new Output<int>() };
            CurrentContext.AsQueryContext.InvokeAsync(query).Wait();
            return query.Status.Get();
        }
    }
}
