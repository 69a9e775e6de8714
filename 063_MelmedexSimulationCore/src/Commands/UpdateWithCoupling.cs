/*
 * Runs a solution update through a coupling service and, if an update state is available right
 * away, waits for its remote job to finish and then reconnects the solution with the same coupling
 * settings. An UpdateSolution built from Container and UpdateOptions is called with the coupling
 * host, port and licensing values. The update state's background task supplies both the JobId to
 * poll and the entity to reconnect. ValidateArguments accepts only SimulationSolution containers.
 */
using System;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Update;
using Melmedex.Addins.Infrastructure.Solving.Rsm;

namespace Melmedex.Simulation.Core.Commands
{
    [Command("UpdateWithCoupling", Namespace = "Mechanical", Exposure = ExposureLevel.Public)]
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationSolution", "UpdateWithCoupling")]
	public class UpdateWithCoupling : CommandHelper
	{
		[Parameter]
		public DataContainerReference Container;

		[Parameter]
		public string CouplingServiceHost;

		[Parameter]
		public int CouplingServicePort;

		[Parameter(IsOptional = true, Default = null)]
		public string CouplingLicensingId;

		[Parameter(IsOptional = true, Default = 0)]
		public int CouplingLicensingPort;

		[Parameter(IsOptional = true, Default = null)]
		public string CouplingLicensingHost;

		[Parameter(IsOptional = true, Default = null)]
		public UpdateOptions UpdateOptions;

		[Parameter(IsOptional = true, Default = false)]
		public bool Restart;

		public override void ExecuteCommand(IFullContext context)
		{
			var localCmd = new UpdateSolution
			{
				Container = Container,
				UpdateOptions = UpdateOptions
			};

			localCmd.CallWithCouplingService(context, CouplingServiceHost, CouplingServicePort, CouplingLicensingId, CouplingLicensingHost, CouplingLicensingPort);
			Melmedex.ProjectSchematic.UpdateState update = null;
			// TryGetNoWait does not block, so when no state is available yet the command ends
			// after the coupled call, with no polling and no reconnect.
			if(localCmd.UpdateState.TryGetNoWait(out update))
			{
				var jobId = DataModelHelper.GetProperty<string>(context, update.BackgroundTask, "JobId");
				// This polls once per second with no timeout, and leaves the loop only when
				// IsRemoteJobComplete reports this JobId as complete.
				while (true)
				{
					if (AddinRsmUtilities.IsRemoteJobComplete(jobId)) break;
					System.Threading.Thread.Sleep(1000);
				}
				
				// The reconnect reuses the first call's coupling and licensing values and uses
				// Container.Name as the coupling service identifier.
				var reconnectCmd = new ReconnectSolution
				{
					Entity = update.BackgroundTask,
					WithCoupling = true,
					CouplingServiceIdentifier = Container.Name,
					CouplingServiceHost = CouplingServiceHost,
					CouplingServicePort = CouplingServicePort,
					CouplingLicensingId = CouplingLicensingId,
					CouplingLicensingHost = CouplingLicensingHost,
					CouplingLicensingPort = CouplingLicensingPort
				};
				reconnectCmd.ExecuteCommand(context);
			}
		}

        public override void ValidateArguments(IFullContext context)
        {
            // The container type must match the same type string named in the journaling
            // attribute.
            if (context.Project.GetContainerType(Container) != "Melmedex.Simulation.Core.Addin:SimulationSolution")
                throw new ArgumentException(Message.Format("The Container parameter must be of type {0}.  It is of type {1}",
                     "Melmedex.Simulation.Core.Addin:SimulationSolution", context.Project.GetContainerType(Container)));
        }
	}
}
