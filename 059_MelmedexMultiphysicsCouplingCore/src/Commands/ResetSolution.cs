using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.MultiphysicsCoupling.Core.Core;
using System;

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    /// <summary>
    /// Used to reset the component back to its state when it was first dropped onto the schematic.
    /// </summary>
    [Command("ResetSolution", Namespace = "MultiphysicsCoupling", Exposure = ExposureLevel.Internal)]
    public class ResetSolution : CommandHelper
    {
        public override void ExecuteCommand(IFullContext context)
        {
            //clear solution by resetting the Coupling Component
            CouplingComponent solution = CouplingComponentsFactory.Instance.GetComponent(Container);
            solution.Reset(context);

            //reset the setup to non-run state
            DataContainerReference setupContainer = CommandUtilities.GetOtherCouplingContainer(Container, "Setup");
            // The paired setup container is looked up by the "Setup" role, and its outputs are
            // signalled under its own lock so the setup returns to a non-run state.
            using (context.ContainerWriteLock(setupContainer))
            {
                context.Project.SignalOutputsGenerated(setupContainer);
            }

            // The solution container itself is only marked modified, unlike the setup, which is
            // marked as having generated outputs.
            using (context.ContainerWriteLock(Container))
            {
                context.Project.SignalModified(Container);
            }

            //send an event to let us know to flag the project dirty
            context.EventManager.PublishAndWait(new StandardEvent("SCCoreDataChanged", "SCCoreDataChanged", "SCAddinCore"));

            //publish an event to signal the solution reset
            StandardEvent setupDropped = new StandardEvent("SCSolutionReset", "SCSolutionReset", "SCAddinCore");
            // Listeners receive both the reset container and the live context, so handlers can act
            // on the project during PublishAndWait.
            setupDropped.AddData("Container", Container);
            setupDropped.AddData("Context", context);
            // This event is published after the data-changed event and both calls wait, so
            // listeners see the project already flagged dirty.
            context.EventManager.PublishAndWait(setupDropped);
        }

        /// <summary>
        /// A null Container is rejected before execution because every step below dereferences or
        /// locks it.
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        {
            if (Container == null)
            {
                throw new ArgumentException("Container cannot be null.");
            }
        }

        /// <summary>
        /// The container the command will operate on
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
    }
}
