/*
 * Refreshes a coupling container. It collects the upstream containers that changed and passes them
 * to the container's coupling component, if one exists. It then marks the container refreshed in
 * the project while holding its write lock, and finally publishes a data-changed event. Validation
 * rejects a null container before execution.
 */
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    /// <summary>
    /// This is the implementation of the RefreshSolution command.
    /// </summary>
    [Command("RefreshSolution",
        Exposure = Melmedex.Core.DataSpecs.ExposureLevel.ExposeToValoAndServerInterface,
        Namespace = "MultiphysicsCoupling")]
    public partial class RefreshSolution : CommandHelper
    {
        #region Parameters
        /// <summary>
        /// The container the command will operate on
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        #endregion Parameters

        #region Command Execution    
        /// <inheritdoc/>
        /// <returns>None</returns>
        public override void ExecuteCommand(IFullContext context)
        {
            // This list is gathered before the component refresh, so the component is told which
            // upstream inputs changed.
            var modifiedUpstreamContainers = ProjectSchematicHelper.GetModifiedUpstreamContainers(context, Container);
            var component = Core.CouplingComponentsFactory.Instance.GetComponent(Container);
            // A container with no coupling component skips the component refresh but is still
            // signalled as refreshed below.
            if(component != null)
                component.Refresh(context, modifiedUpstreamContainers);

            using (var writeLock = context.ContainerWriteLock(this.Container))
            {
                context.Project.SignalRefreshed(Container);
            }

            // The event is raised only after the write lock has been released.
            context.EventManager.PublishAndWait(new Melmedex.Core.Events.StandardEvent("SCCoreDataChanged", "SCCoreDataChanged", "SCAddinCore"));
        }
        #endregion Command Execution

        #region Validation
        /// <inheritdoc/>
        public override void ValidateArguments(Melmedex.Core.Commands.IFullContext context)
        {
            // Null is the only argument rejected here.
            if (Container == null)
                throw new System.ArgumentException("Container cannot be null.");
        }
        #endregion Validation
    }
}
