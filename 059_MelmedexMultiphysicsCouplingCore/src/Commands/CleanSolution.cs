/*
 * Cleans the generated solution data of the coupling component for the given container, then tells
 * the project and event listeners what changed. It finds the related "Setup" container through
 * CommandUtilities.GetOtherCouplingContainer and records that container's state. It then looks up
 * the component under a read lock and cleans it. If the Setup state differs afterwards, it signals
 * new outputs on Setup and a modification on this container. Last, it publishes a
 * ClearGeneratedData event. ValidateArguments rejects a null Container before execution.
 */
namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    using Melmedex.Addins.Infrastructure.CommandUtilities;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Events;
    using Melmedex.MultiphysicsCoupling.Core;
    using Melmedex.MultiphysicsCoupling.Core.Core;
    using Melmedex.ProjectSchematic;
    using System;

    /// <summary>
    /// This is the implementation of the CleanSolution command.
    /// </summary>
    [Command("CleanSolution", Namespace =  "MultiphysicsCoupling", Exposure = ExposureLevel.Public)]
    public class CleanSolution : CommandHelper
    {
        /// <summary>
        /// The container the command will operate on
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <inheritdoc />
        public override void ExecuteCommand(IFullContext context)
        {
            // The Setup container's state before and after Clean decides whether any modification
            // signals are sent.
            DataContainerReference providerComponent = CommandUtilities.GetOtherCouplingContainer(this.Container, "Setup");

            // Get the state before cleanup
            State oldComponentState = Addin.GetComponentState(providerComponent);

            CouplingComponent component = null;
            using(context.ContainerReadLock(this.Container))
            {
                // Only the lookup runs under the read lock. Clean below runs after the lock is
                // released and takes the context itself.
                component = CouplingComponentsFactory.Instance.GetComponent(this.Container);
            }

            if (component == null)
            {
                // With no registered component there is nothing to clean, and returning here also
                // skips the event published at the end.
                return;
            }

            component.Clean(context);

            State newComponentState = Addin.GetComponentState(providerComponent);
            // Signals fire only when Clean changed the Setup state. A component that was already
            // clean leaves the state equal, so nothing is marked modified.
            if (oldComponentState != newComponentState)
            {
                // State has changed, so mark container modified
                using (context.ContainerWriteLock(providerComponent))
                {
                    // Each write lock covers only the container being signalled, and the two are
                    // taken one after the other rather than nested.
                    context.Project.SignalOutputsGenerated(providerComponent);
                }

                using (context.ContainerWriteLock(this.Container))
                {
                    context.Project.SignalModified(this.Container);
                }
            }

            // Published whenever a component was found, whether or not the state changed. The
            // command does not return before PublishAndWait does.
            StandardEvent e = new StandardEvent("ClearGeneratedDataForSolution", "ClearGeneratedData", "EventSourceMultiphysicsCoupling");
            e.AddData("Container", this.Container);
            context.EventManager.PublishAndWait(e);
        }

        /// <inheritdoc />
        public override void ValidateArguments(IFullContext context)
        {
            if (this.Container == null)
            {
                // Precondition for ExecuteCommand, which passes Container to every lookup.
                throw new ArgumentException("Container cannot be null.");
            }
        }
    }
}
