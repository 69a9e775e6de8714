using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Simulation.Core.DataModel;
using System.CodeDom.Compiler;
using Melmedex.Core.Locale;
using System;
using Addin = Melmedex.Simulation.Core.Addin;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Opens Mechanical with pre-attached geometry for analysis.
    /// </summary>
    [Command("EditResult",  Namespace = "Mechanical", Exposure = ExposureLevel.Public)]
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationResults", "Edit")]
    public class EditResult : CommandHelper
    {
        [SummaryDocumentation(
            "<para>Opens the Mechanical editor and attaches geometry.</para>" +
            "</summary>" +
            " " +
            "<example>" +
            "<para>" +
            "To edit the results component with default optional parameter values." +
            "</para>" +
            "<code>" +
            "  result.Edit()" +
            "</code>" +
            "<para>" +
            "Or by specifying optional parameter values:" +
            "</para>" +
            "<code>" +
            "  result.Edit(Interactive=True)" +
            "</code>" +
            "</example>")]
        [Parameter]
        [ParameterDocumentation("DataContainerReference for the result component to open.")]
        public DataContainerReference Container;
        [Parameter(Default = true, IsOptional = true)]
        [ParameterDocumentation("Specify if Mechanical will open in interactive mode.  The default value is true.")]
        public bool Interactive;
        [Parameter(Default = false, IsOptional = true)]
        [ParameterDocumentation("Specify if Mechanical will open in hidden mode.  The default value is false.")]
        public bool Hidden;
        [Parameter(Default = false, IsOptional = true)]
        [ParameterDocumentation("Specify if Mechanical will open in read-only mode.  The default value is false.")]
        public bool StartAsReadOnly;
        [Parameter(Default = false, IsOptional = true)]
        [ParameterDocumentation("Specify if Mechanical is required to open in GUI mode. This is needed for Topology Optimization to solve correctly during DP updates.")]
        public bool ForceGui;

        /// <inheritdoc />
        public override void ExecuteCommand(IFullContext context)
        {
            // Done before starting the editor so the journal records the command against the
            // result container.
            Addin.UpdateParentContextForJournal(context, Container);
            try
            {
                if (Interactive && Addin.StaticHelper.ApplicationManager != null)
                {
                    // Interactive is true in this branch, so !Interactive always passes false
                    // here; only Hidden varies.
                    ExternalProcessHandlers.StartAndInitializeSimulationViaApplicationManager(context, Container,
                        new MechanicalApplicationSettings(!Interactive,Hidden));
                }
                else //Legacy Server Launching Procedure
                {
                // Only this branch passes StartAsReadOnly and ForceGui; the application-manager
                // path drops both, so read-only or forced GUI requests only take effect when
                // Interactive is false or no ApplicationManager exists.
                ExternalProcessHandlers.StartAndInitializeSimulation(context, Container, !Interactive, false, Hidden, StartAsReadOnly, ForceGui);
                }
            }
            catch (ApplicationBusyException)
            {
                //if the Simulation Server Proxy is already running, the Script host will throw an ApplicationBusyException when it tries to 
                // synchronize the client.  this is expected, so we're just going to ignore it.
            }
            catch (Exception)
            {
                // Cleanup on any other failure: the editor is closed through the MechanicalModel
                // entity's container before the exception is rethrown unchanged, so a half-started
                // editor is not left open.
                DataSourceHelper dsHelper = new DataSourceHelper(context);
                DataReference mechanicalModel = dsHelper.GetEntity(Container, "MechanicalModel");
                // If this lookup or close throws, that new exception replaces the original one.
                ExternalProcessHandlers.CloseSimulationEditor(context, mechanicalModel.Container);

                // Rethrow the exception to be handled by the caller of this command
                throw;
            }
            try
            {
                // Runs only after a successful or busy start; a busy exception here is ignored,
                // just as during startup.
                Addin.ForceRefreshIfNotPreviouslyConsumed(context, Container);
            }
            catch (ApplicationBusyException)
            {
                //if the Simulation Server Proxy is already running, the Script host will throw an ApplicationBusyException when it tries to 
                // synchronize the client.  this is expected, so we're just going to ignore it.
            }

            //load results
            ViewResults(context, Container);
        }

        /// <inheritdoc />
        public override void ValidateArguments(IFullContext context)
        {
            // The type string must match the one in the journaling attribute exactly; the
            // comparison is ordinal and case-sensitive.
            String containerType = context.Project.GetContainerType(Container);
            if (!containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationResults"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        /// <summary>
        /// Shows the solution's result in the running editor. Nothing happens if there is no
        /// connection or it is not running a UI, such as a batch start.
        /// </summary>
        private void ViewResults(IFullContext context, DataContainerReference resultContainer)
        {
            DataSourceHelper dsHelper = new DataSourceHelper(context);
            DataReference mechanicalModel = dsHelper.GetEntity(resultContainer, "MechanicalModel");
            // The connection hangs off the model's container, not the result container, so both
            // lookups are needed.
            DataReference simulationNode = dsHelper.GetEntity(mechanicalModel.Container, "SimulationConnection");
            DataReference simulationResult = dsHelper.GetEntity(resultContainer,
                dsHelper.GetSimulationSolutionEntityType(resultContainer));
            SimulationConnection simConnection = Addin.GetSimulationConnectionObject(context, simulationNode);
            if (simConnection != null && simConnection.IsRunningUI())
            {
                // ResultId is read as an int from the solution entity, whose type is resolved per
                // result container.
                int resultId = DataModelHelper.GetProperty<int>(context, simulationResult, "ResultId");

                try
                {
                    simConnection.MechanicalApplicationApi.ViewResults(resultId);
                }
                catch (ApplicationBusyException)
                {
                    //if the Simulation Server Proxy is already running, the Script host will throw an ApplicationBusyException when it tries to 
                    // synchronize the client.  this is expected, so we're just going to ignore it.
                }

                // A hidden editor is never activated; otherwise it gets !Interactive, which is
                // true for a non-interactive start.
                if (!Hidden)
                {
                    simConnection.MechanicalApplicationApi.ActivateWB(!Interactive);
                }
            }
        }
    }
}
