using System;
using System.Collections.ObjectModel;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Simulation.Core.Commands
{
    [CommandAttribute("RefreshResults", Namespace = "Mechanical", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.ArgumentsInternal)]
    public class RefreshResults : CommandHelper
    {
        /// <summary>
        /// Represents parameter: Container.
        /// Value inside a Simulation Model system shown in the SupportFiles folder.
        /// </summary>
        [ParameterAttribute()]
        public DataContainerReference Container;
        /// <summary>
        /// Represents parameter: IsBatchMode.
        /// Indicates whether the invocation is in batch mode.
        /// </summary>
        [ParameterAttribute(Default = true, IsOptional = true)]
        public bool IsBatchMode;
        /// <summary>
        /// Represents parameter: RemainingContainers.
        /// Collection of references to Results systems in the Simulation Model system.
        /// </summary>
        [ParameterAttribute(Default = null, IsOptional = true)]
        public ReadOnlyCollection<DataContainerReference> RemainingContainers;

        /// <summary>
        /// Refreshes the Results system in the Workbench project to represent any external
        /// changes to the Mechanical solution.
        /// </summary>
        /// <param name="context">The context associated with the application in which the project resides.</param>
        public override void ExecuteCommand(IFullContext context)
        {
            try
            {
                // Runs first so a busy editor aborts the refresh before any parameter values are
                // pushed or the item is marked refreshed.
                Addin.ThrowBusyExceptionIfMechanicalEditorBusy(context, Container);
                ParameterHelper.PushChangedParameterValuesToMechanical(context, Container, IsBatchMode);
                // Signal only after the push succeeds; if the push throws, the item keeps its
                // previous state.
                StateSignaling.SignalRefreshed(context, Container);

                // shut down the Mechanical editor if it is in batch mode, and there are no other remaining containers
                if (Addin.CanShutdownBatchModeMechanicalEditor(context, Container, RemainingContainers))
                {
                    var dataSourceHelper = new DataSourceHelper(context);
                    // mustExist is false, so the lookup is not required to find a source
                    // container; the shutdown call receives whatever it returns.
                    var sourceContainer = dataSourceHelper.GetSourceContainer(Container,
                        "Melmedex.Simulation.Core.Addin:SimulationModel");

                    ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(context, sourceContainer);
                }
            }
            catch (Exception)
            {
                // if an exception occurs, the mechanical editor apparently is not (repeatedly) available,
                // so the best strategy to avoid a Workbench hang is to shut down the Mechanical editor
                if (Addin.IsMechanicalEditorInTerminableBatchMode(context, Container, MechanicalTerminableBatchModeOptions.Default))
                {
                    // Same lookup as the normal path, repeated here because the earlier local is
                    // out of scope in the catch block.
                    var dataSourceHelper = new DataSourceHelper(context);
                    var sourceContainer = dataSourceHelper.GetSourceContainer(Container,
                        "Melmedex.Simulation.Core.Addin:SimulationModel");

                    ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(context, sourceContainer);
                }

                // Rethrow with a bare throw so the caller still sees the original failure and
                // stack trace after any editor shutdown below.
                throw;
            }
        }

        public override void ValidateArguments(IFullContext context)
        {
            var containerType = context.Project.GetContainerType(Container);
            // Only results items are accepted; any other container type is rejected before
            // execution.
            if (!containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationResults"))
                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
        }

        /// <summary>
        /// Static entry point that bypasses ValidateArguments and leaves RemainingContainers null,
        /// so the shutdown check sees no other remaining containers.
        /// </summary>
        public static void Call(IFullContext context, DataContainerReference Container, bool IsBatchMode)
        {
            var command = new Melmedex.Simulation.Core.Commands.RefreshResults { Container = Container, IsBatchMode = IsBatchMode };
            command.ExecuteCommand(context);
        }
    }
}
