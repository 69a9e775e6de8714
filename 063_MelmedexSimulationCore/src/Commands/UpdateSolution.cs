using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic.Update;
using Melmedex.Simulation.Core.DataModel;
using Melviren.Simulation.RemoteItf;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// The solve of a Simulation solution cell: the editor, started in batch mode with the solver
    /// licence required, solves the analysis of the solution's setup; then the solution is finished
    /// (its transfer data generated, the solve controller's files cleaned up).
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationSolution", "Update")]
    [Command("UpdateSolution", Namespace = "Mechanical", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    public class UpdateSolution : CommandHelper
    {
        /// <summary>
        /// The solution container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// The containers the update goes on with (the editor stays open for them).
        /// </summary>
        [Parameter(IsOptional = true, Default = null)]
        public ReadOnlyCollection<DataContainerReference> RemainingDownstreamContainers;

        /// <summary>
        /// The options of the update.
        /// </summary>
        [Parameter(IsOptional = true, Default = null)]
        public UpdateOptions UpdateOptions;

        /// <summary>
        /// The state the update ends in.
        /// </summary>
        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<Melmedex.ProjectSchematic.UpdateState> UpdateState;

        public override void ExecuteCommand(IFullContext context)
        {
            CallWithCouplingService(context, null, 0, null, null, 0);
        }

        public override void ValidateArguments(IFullContext context)
        {
            if (!context.Project.GetContainerType(Container).Equals("Melmedex.Simulation.Core.Addin:SimulationSolution"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        /// <summary>
        /// Solves the solution, as a participant of the coupling service where a host is given.
        /// </summary>
        internal void CallWithCouplingService(IFullContext context, string couplingServiceHost, int couplingServicePort,
            string couplingLicensingId, string couplingLicensingHost, int couplingLicensingPort)
        {
            if (UpdateState == null)
            {
                UpdateState = new Output<Melmedex.ProjectSchematic.UpdateState>();
            }
            Addin.ThrowBusyExceptionIfMechanicalEditorBusy(context, Container);

            DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
            DataContainerReference modelContainer = dataSourceHelper.GetSourceContainer(Container, "Melmedex.Simulation.Core.Addin:SimulationModel", false);
            DataReference connectionEntity = dataSourceHelper.GetEntity(modelContainer, "SimulationConnection");
            SimulationConnection connection = Addin.GetSimulationConnectionObject(context, connectionEntity);
            DataReference setupEntity = dataSourceHelper.GetEntity(Container, dataSourceHelper.GetSimulationSetupEntityType(Container));
            bool withCoupling = !string.IsNullOrEmpty(couplingServiceHost);

            var input = new UpdateSolutionInput
            {
                EnvironmentId = setupEntity == null ? 0 : DataModelHelper.GetProperty<int>(context, setupEntity, "EnvironmentId"),
                WorkingDirectory = context.Project.FileManager.GetActiveAddinDirectoryPath(ProjectHierarchyHelpers.GetSystemIDForContainer(context, Container), "MECH"),
                WithCoupling = withCoupling,
                CouplingServiceIdentifier = Container.Name,
                CouplingServiceHost = couplingServiceHost,
                CouplingServicePort = couplingServicePort,
                CouplingLicensingId = couplingLicensingId,
                CouplingLicensingHost = couplingLicensingHost,
                CouplingLicensingPort = couplingLicensingPort
            };
            var output = new UpdateSolutionOutput();
            CellUpdateStatus status;

            // The editor is started in batch mode with the solver licence required: without it the
            // start is refused and the solve does not run.
            using (new ExternalProcessHandlers.StartAndInitializeSimulationBatchModeHelper(context, modelContainer, true))
            {
                status = connection.MechanicalApplicationApi.UpdateSolution(input, ref output);
            }

            if (status != CellUpdateStatus.ESS_UPDATE_SUCCEEDED)
            {
                UpdateState.SetIfNotNull(new Melmedex.ProjectSchematic.UpdateState { State = Melmedex.ProjectSchematic.UpdateState.StateCode.Failed });
                throw new UserReadableUpdateFailureException(string.IsNullOrEmpty(output.Messages)
                    ? Message.Format("The solution could not be solved.") : output.Messages);
            }

            FinishSolutionAndCleanUpSec(context, Container, modelContainer, connection, output.JobId,
                RemainingDownstreamContainers ?? new ReadOnlyCollection<DataContainerReference>(new List<DataContainerReference>()),
                withCoupling, false, Container.Name, couplingServiceHost, couplingServicePort,
                couplingLicensingId, couplingLicensingHost, couplingLicensingPort);
            UpdateState.SetIfNotNull(new Melmedex.ProjectSchematic.UpdateState { State = Melmedex.ProjectSchematic.UpdateState.StateCode.Succeeded });
        }

        /// <summary>
        /// Finishes a solve (run here or in the background under the given job): the solution's
        /// transfer data is made from the results, the cell is signalled refreshed with its outputs
        /// generated, and the solve controller's files of the model are removed. The editor is saved
        /// and closed when no remaining container needs it.
        /// </summary>
        internal static void FinishSolutionAndCleanUpSec(IFullContext context, DataContainerReference solutionContainer,
            DataContainerReference modelContainer, SimulationConnection connection, string jobId,
            ReadOnlyCollection<DataContainerReference> remainingContainers, bool withCoupling, bool isRestart,
            string couplingServiceIdentifier, string couplingServiceHost, int couplingServicePort,
            string couplingLicensingId, string couplingLicensingHost, int couplingLicensingPort)
        {
            DataTransferHelper.GenerateTransferData(context, solutionContainer);
            StateSignaling.SignalRefreshed(context, solutionContainer);
            StateSignaling.SignalOutputsGenerated(context, solutionContainer);
            Addin.CleanSecFiles(context, modelContainer);
            if (Addin.CanShutdownBatchModeMechanicalEditor(context, solutionContainer, remainingContainers))
            {
                ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(context, modelContainer);
            }
        }
    }
}
