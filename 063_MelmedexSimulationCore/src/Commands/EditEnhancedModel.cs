/*
 * Opens an enhanced-model container for editing: it resolves the simulation model behind
 * Container, starts or attaches to the simulation application for it, shows the model's geometry
 * if a UI is running, and then refreshes the container. A busy application during startup or
 * refresh is tolerated by swallowing ApplicationBusyException. Any failure while showing the
 * geometry closes the editor and rethrows. ValidateArguments rejects containers of any other type.
 */
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Simulation.Core.DataModel;
using System;

namespace Melmedex.Simulation.Core.Commands
{
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationEnhancedModel", "Edit")]
    [Command("EditEnhancedModel", Namespace = "Mechanical", Exposure = ExposureLevel.Private)]
    public class EditEnhancedModel: CommandHelper
    {
        [Parameter]
        public DataContainerReference Container;
        [Parameter(IsOptional = true, Default = true)]
        public bool Interactive;
        [Parameter(IsOptional = true, Default = false)]
        public bool Hidden;
        [Parameter(IsOptional = true, Default = false)]
        public bool StartAsReadOnly;  
        public override void ExecuteCommand(IFullContext context)
        {
            Addin.UpdateParentContextForJournal(context, Container);
            var dataSourceHelper = new DataSourceHelper(context);
            // Resolves the simulation model container behind Container. The direct start and the
            // viewing step use it rather than Container itself.
            var simulationContainer = dataSourceHelper.GetSourceContainer(Container, "Melmedex.Simulation.Core.Addin:SimulationModel", false);
            try
            {
                // With Interactive set and an application manager present, startup goes through
                // the manager using Container. Otherwise the simulation container is started
                // directly, and only that path honours StartAsReadOnly.
                if (Interactive && Addin.StaticHelper.ApplicationManager != null)
                {
                    // Interactive is always true in this branch, so !Interactive always passes
                    // false here.
                    ExternalProcessHandlers.StartAndInitializeSimulationViaApplicationManager(context, Container, new MechanicalApplicationSettings(!Interactive, Hidden, false, null, null, null));
                }
                else
                {
                    ExternalProcessHandlers.StartAndInitializeSimulation(context, simulationContainer, !Interactive, false, Hidden, StartAsReadOnly, false);
                }
            }
            catch (ApplicationBusyException)
            { }

            // If viewing fails, the editor started above is closed first. The bare throw then
            // rethrows the original exception with its stack trace.
            try
            {
                ViewModel(context, simulationContainer);
            }
            catch (Exception)
            {
                ExternalProcessHandlers.CloseSimulationEditor(context, simulationContainer);
                throw;
            }
            try
            {
                Addin.ForceRefreshIfNotPreviouslyConsumed(context, Container);
            }
            catch (ApplicationBusyException)
            {
            }
        }
        public override void ValidateArguments(IFullContext context)
        {
            string containerType = context.Project.GetContainerType(Container);
            // This is an exact, case-sensitive match, so any other container type stops the
            // command before ExecuteCommand runs.
            if (!containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationEnhancedModel"))
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
        }
        /// <summary>
        /// Walks from the model's MechanicalModel entity to the SimulationConnection entity in that
        /// entity's container, and then to the live connection object. Nothing is shown when there
        /// is no connection or its UI is not running.
        /// </summary>
        private void ViewModel(IFullContext context, DataContainerReference modelContainer)
        {                        
            var dataSourceHelper = new DataSourceHelper(context);            
            //Get the mechanical model entity
            var mechanicalModelEntity = dataSourceHelper.GetEntity(modelContainer, "MechanicalModel");            
            //Get the simulation Connector entity, we know only one Mechanical app can live in a simulation container
            var simConnectorEntity = dataSourceHelper.GetEntity(mechanicalModelEntity.Container, "SimulationConnection");
            //Get access to the actual object instance holding the connection info
            var simConnection = Addin.GetSimulationConnectionObject(context, simConnectorEntity);
            if (simConnection != null && simConnection.IsRunningUI())
            {
                 // ModelId selects which model's geometry is shown.
                 int modelId = DataModelHelper.GetProperty<int>(context, mechanicalModelEntity, "ModelId");
                try
                {
                    simConnection.MechanicalApplicationApi.ViewGeometry(modelId);
                }
                catch (ApplicationBusyException)
                { }                
                // This still runs when ViewGeometry was skipped because the application was busy.
                simConnection.MechanicalApplicationApi.ActivateWB(false);
            }
        }
    }
}
