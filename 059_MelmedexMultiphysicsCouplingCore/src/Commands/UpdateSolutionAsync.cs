/*
 * Runs a coupled solution update for one container. It looks up the coupling component and
 * refreshes it, then skips the run if the upstream data is still unprocessed. Otherwise it runs
 * the component's update and reads the shutdown code from the container's solution-connections
 * data object, which either signals generated outputs or raises a user-readable failure. After
 * that it marks each coupled client container as refreshed. The component's SolutionIsRunning flag
 * guards against re-entry: it is set before the work and cleared in the finally block, which also
 * publishes the data-changed event on every exit from the try block.
 */
using System;
using System.IO;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.MultiphysicsCoupling.Core.Core;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.Update;
using Melmedex.Utilities;
using USS = Melmedex.ProjectSchematic.State;

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    [Command("UpdateSolutionAsync", Namespace = "MultiphysicsCoupling", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.CommandPrivate)]
	public partial class UpdateSolutionAsync : CommandHelper
	{
		#region Commands

		public override void ExecuteCommand(IFullContext context)
		{

            CouplingSolutionComponent component =
                (CouplingSolutionComponent)
                CouplingComponentsFactory.Instance.GetComponent(this.Container);

            // A call made while a run is already in progress returns here, before the try block,
            // so it neither clears the flag nor publishes the change event.
            if (component.SolutionIsRunning) return;

            try
            {

                component.SolutionIsRunning = true;

                // The options may be null because the parameter is optional; the component
                // receives them before it updates.
                component.UpdateOptions = UpdateOptions;

                RefreshSolutionInvoker.InvokeAndWait(context, Container);

                // First, make sure the upstream is up-to-date.
                if (Addin.GetComponentState(this.Container) == USS.UpstreamUnprocessed)
                {
                    component.SolutionIsRunning = false;
                    return;
                }

                // Now do the update.
                component.Update(context);

                // Generate the outputs when the solution is complete.
                using (context.ContainerWriteLock(this.Container))
                {
                    DataObjectContainer container =
                        (DataObjectContainer)context.Project.GetContainerObject(Container, SCConstants.MagicKey);
                    var solutionConnections = container.GetDataObjectsByType<SolutionConnectionsDataObject>().GetSingleItem();

                    // Code 0 signals outputs only when a result file path is set and that file
                    // exists on disk. User abort and internal error throw instead, so no outputs
                    // are signalled and client containers are not refreshed. Any other code
                    // signals outputs without checking for a file.
                    switch (solutionConnections.ShutdownCode)
                    {

                        case 0:
                            if (component.FilesHandler != null && component.FilesHandler.ResultFile != null && !string.IsNullOrEmpty(component.FilesHandler.ResultFile.Path) && File.Exists(component.FilesHandler.ResultFile.Path))
                                context.Project.SignalOutputsGenerated(this.Container);
                            break;

                        case (int)SolutionShutdownCodes.UserAbort:
                            throw new UserReadableFailureException(
                                Message.Format("The coupled run was aborted by the user."));

                        case (int)SolutionShutdownCodes.InternalError:
                            var errorMessage = "The coupled run was terminated due to an error";
                            if (!string.IsNullOrEmpty(solutionConnections.SystemCouplingErrorMessage))
                            {
                                // A non-empty error text from the coupling run replaces the
                                // generic message.
                                errorMessage = solutionConnections.SystemCouplingErrorMessage;
                            }
                            throw new UserReadableFailureException(
                                Message.Format(errorMessage));

                        default:
                            context.Project.SignalOutputsGenerated(this.Container);
                            break;
                    }
                }

                // See which data transfers were in the solution - Make those Client Systems Dirty
                var clientContainers = GetCoupledClientContainersQuery.InvokeAndWait(context, Container);

                // Each client container is locked and signalled through the current context, not
                // through the context passed to the method.
                foreach (var clientContainer in clientContainers)
                {
                    using (CurrentContext.AsWriteContext.ContainerWriteLock(clientContainer))
                    {

                        CurrentContext.AsWriteContext.Project.SignalRefreshed(clientContainer);
                    }
                }
            }
            finally
            {
                // This runs on every exit from the try block, including the early return and the
                // thrown failures, so a failed or skipped run does not block the next invocation.
                component.SolutionIsRunning = false;
                context.EventManager.PublishAndWait(new StandardEvent("SCCoreDataChanged", "SCCoreDataChanged", "SCAddinCore"));
            }
		}
		#endregion
		/// <summary>
		/// Only Container is checked; a null UpdateOptions is accepted.
		/// </summary>
		public override void ValidateArguments(IFullContext context)
		{
			if (Container == null)
			{
				throw new ArgumentException("Container cannot be null.");
			}
		}
    }
}
