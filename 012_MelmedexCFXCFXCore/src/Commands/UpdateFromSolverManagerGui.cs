/*
 * Starts an Update of the component that owns a given container, from the Solver Manager GUI. The
 * argument-less Invoke always throws, because the container can only arrive through the arguments.
 * The other Invoke reads the container, takes the first component the query returns for it, starts
 * UpdateComponentCommand asynchronously with a new progress monitor, and blocks until that update
 * suspends or completes.
 */
using System;
using System.Threading;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.Core.ProgressMonitoring;
using System.Linq;

namespace Melmedex.CFX.CFXCore.Commands
{
    [GuiOperation("Initiate Update from SM Gui", ImageName = "CFX", AllowNestedOperations = true)]
    [Visibility(AttributeOptions.IsWorkbenchGui | AttributeOptions.IsWorkbenchWinScripting)]
    public class UpdateFromSolverManagerGui : Melmedex.UI.GuiOperation<GuiOperationArgs>
    {
        public override void Invoke(GuiOperationContext context)
        {
            // Without arguments there is no container to update, so this overload never does any
            // work.
            throw new InvalidOperationException(GetType().ToString() + " was invoked from a non-threadpool thread. GuiOperation invocation " +
                                                "with arguments must be done within a managed thread or the arguments are lost.");
        }

        public override void Invoke(GuiOperationContext context, GuiOperationArgs args)
        {
            // The caller must store the reference under the key "Container", which is
            // UpdateSetupCommand's field name; a value of another type makes this cast throw.
            DataContainerReference containerForUpdate = (DataContainerReference)args[nameof(UpdateSetupCommand.Container)];
            if(containerForUpdate == null)
            {
                throw new InvalidOperationException("Cannot invoke operation without ContainerToUpdate defined.");
            }
            // Only the first component is used; an empty result leaves it null and hits the check
            // below.
            var component = GetComponentsForContainerQuery.InvokeAndWait(context.CommandContext, containerForUpdate, false).FirstOrDefault();
            if (component == null)
            {
                throw new InvalidOperationException("Cannot find component for container.");
            }
            IProgressMonitor progMon = new Melmedex.UI.ProgressMonitor();
            var res = UpdateComponentCommand.InvokeAsync(context.CommandContext, progMon, component, false, true, UpdateContinuation.Continue);
            // An infinite timeout means the calling thread waits as long as the update runs.
            res.WaitForSuspendOrComplete(Timeout.Infinite, true);
        }
    }
}
