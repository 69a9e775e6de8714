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
    [Command("ResetSetup", Namespace = "MultiphysicsCoupling", Exposure = ExposureLevel.Internal)]
    public class ResetSetup : CommandHelper
    {
        public override void ExecuteCommand(IFullContext context)
        {
            //clear setup information by resetting the Coupling Component
            CouplingComponent solution = CouplingComponentsFactory.Instance.GetComponent(Container);
            // The component is reset before any lock is taken, so the reset itself runs outside
            // the container write lock.
            solution.Reset(context);

            using (context.ContainerWriteLock(Container))
            {
                // Signalling outputs generated while holding the write lock marks the reset
                // container as up to date rather than leaving it pending.
                context.Project.SignalOutputsGenerated(Container);
            }

            //send an event to let us know that we should flag the project dirty
            context.EventManager.PublishAndWait(new StandardEvent("SCCoreDataChanged", "SCCoreDataChanged", "SCAddinCore"));
        }

        /// <summary>
        /// A null Container is rejected here so ExecuteCommand can pass it to the factory and lock
        /// calls without checking.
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
