/*
 * Reports the process id of the solver that talks to the cell's setup, read from the setup's
 * Communicator, with -1 when there is no Communicator. InvokeAndWait wraps the query for callers
 * that need the value synchronously.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Fluent.Commands;
using Melmedex.Fluent.Data;

namespace Melmedex.Fluent.Query
{
    /// <summary>The process id of the setup cell's running solver; -1 when none runs.</summary>
    [Query("GetCortexProcessID", Namespace = "Fluent")]
    public class GetCortexProcessIDQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<int> ProcessID;

        public void Execute(IQueryContext context)
        {
            SetupData setup = EditCommand.GetSetup(context.Project, Container);
            // A present Communicator gives its id without first checking IsEditorAlive, unlike
            // GetExecutionStatus, so only a null Communicator produces -1.
            Output.SetIfNotNull(ProcessID, setup.Communicator == null ? -1 : setup.Communicator.GetCortexProcessId);
        }

        public static int InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            GetCortexProcessIDQuery query = new GetCortexProcessIDQuery { Container = Container, ProcessID = new Output<int>() };
            context.InvokeAsync(query).Wait();
            return query.ProcessID.Get();
        }
    }
}
