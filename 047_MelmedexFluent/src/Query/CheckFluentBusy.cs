/*
 * Guards a setup cell against new work while its solver is occupied. Execute throws
 * ApplicationBusyException when the attached communicator reports the editor busy or a modal
 * dialog open, and InvokeAndWait runs the query and blocks until it ends.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Fluent.Commands;
using Melmedex.Fluent.Data;

namespace Melmedex.Fluent.Query
{
    /// <summary>Fails while the user works in the setup cell's solver or one of its dialogs is open.</summary>
    [Query("CheckFluentBusy", Namespace = "Fluent")]
    public class CheckFluentBusy : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        public void Execute(IQueryContext context)
        {
            SetupData setup = EditCommand.GetSetup(context.Project, Container);
            // A null communicator means no solver runs, so the cell counts as free.
            if (setup.Communicator != null && (setup.Communicator.IsEditorBusy || setup.Communicator.IsModalDialogOpen))
            {
                throw new ApplicationBusyException("Fluent is busy; finish the work in Fluent or close its dialog first.");
            }
        }

        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            context.InvokeAsync(new CheckFluentBusy { Container = Container }).Wait();
        }
    }
}
