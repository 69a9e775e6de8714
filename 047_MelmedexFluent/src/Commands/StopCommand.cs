using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Fluent.Data;

namespace Melmedex.Fluent.Commands
{
    /// <summary>Ends the Fluent solver of a setup cell, if one runs, and waits until it has gone.</summary>
    [Command("Stop", Namespace = "Fluent")]
    public class StopCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            SetupData setup = EditCommand.GetSetup(context.Project, Container);
            if (setup.Communicator != null)
            {
                setup.Communicator.Exit();
            }
        }

        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            context.InvokeAsync(new StopCommand { Container = Container }).Wait();
        }
    }
}
