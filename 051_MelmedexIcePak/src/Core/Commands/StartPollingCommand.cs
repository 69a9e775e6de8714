/*
 * Starts solver-task polling for IcePak by giving the SolverTaskStartPollingCommand base class the
 * IcePak container key and the container reference set on the command. InvokeAndWait runs the
 * command on the current command context and blocks until it finishes.
 */
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.Solving.Commands;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.IcePak.Core;

namespace Melmedex.Icepak.Core.Commands
{
    /// <summary>
    /// Starts polling during solution monitoring
    /// </summary>
    [Command("IcepakStartPolling", Namespace = "IcePak", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Hidden)]
    public class StartPollingCommand : SolverTaskStartPollingCommand
    {
        /// <summary>Reference to the SolverTask object.</summary>
        [Parameter]
        public DataContainerReference Container { get; set; }

        public static void InvokeAndWait(DataContainerReference Container)
        {
            // Uses the ambient CurrentContext instead of a context passed in, and Wait blocks the
            // caller.
            CurrentContext.AsCommandContext.InvokeAsync(new StartPollingCommand { Container = Container }).Wait();
        }

        /// <summary>
        /// Supplies the IcePak addin's container key to the base command.
        /// </summary>
        protected override ContainerKey ContainerKey { get { return Addin.IcepakContainerKey; } }

        protected override DataContainerReference DataContainerReference { get { return Container; } }

    }
}
