/*
 * Describes how the solver behind a cell is running, as a dictionary of strings. The cell is first
 * resolved to its setup cell, and then the setup's Communicator is read. The Running key is always
 * present; the other four keys appear only when the editor is alive.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Fluent.Commands;
using Melmedex.Fluent.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Melmedex.Fluent.Query
{
    /// <summary>How the solver of a cell's setup runs: EditorOpen (shown to the user), BatchMode (hidden), Busy and its ProcessID.</summary>
    [Query("GetExecutionStatus", Namespace = "Fluent")]
    public class GetExecutionStatus : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<Dictionary<string, string>> Status;

        public void Execute(IQueryContext context)
        {
            SetupData setup = Utilities.GetFluentSetupObject(Utilities.GetSetupContainer(context, Container), context);
            Dictionary<string, string> status = new Dictionary<string, string>();
            // Each link in the chain may be missing: a null setup, a null Communicator or a dead
            // editor all give Running = "False" and no further keys.
            bool running = setup != null && setup.Communicator != null && setup.Communicator.IsEditorAlive;
            status["Running"] = running.ToString();
            if (running)
            {
                // Values come from bool.ToString, so they read "True" or "False", and EditorOpen
                // and BatchMode are always opposites.
                status["EditorOpen"] = (!setup.Communicator.IsBatchMode).ToString();
                status["BatchMode"] = setup.Communicator.IsBatchMode.ToString();
                // An open modal dialog also counts as Busy, so a solver that is waiting on the
                // user reads as busy.
                status["Busy"] = (setup.Communicator.IsEditorBusy || setup.Communicator.IsModalDialogOpen).ToString();
                status["ProcessID"] = setup.Communicator.GetCortexProcessId.ToString();
            }
            Output.SetIfNotNull(Status, status);
        }

        public static Dictionary<string, string> InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            GetExecutionStatus query = new GetExecutionStatus { Container = Container, Status = new Output<Dictionary<string, string>>() };
            context.InvokeAsync(query).Wait();
            return query.Status.Get();
        }
    }
}
