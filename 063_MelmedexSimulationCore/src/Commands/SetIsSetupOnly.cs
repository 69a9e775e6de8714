/*
 * Stores the SetupOnly flag on a setup entity and, when the model's simulation connection is
 * running, forwards the flag to the mechanical application for the setup's environment. The
 * connection is found through the SimulationModel source container that feeds Setup's container.
 */
#pragma warning disable 1591

using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Core.Scripting.Description;

namespace Melmedex.Simulation.Core.Commands
{
    [Command("SetIsSetupOnly", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Internal, Namespace="Mechanical")]
    public partial class SetIsSetupOnly : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        /// <summary>
        /// Data reference to the setup entity; its Container is used to locate the model source
        /// container.
        /// </summary>
        [CommandParameter("Setup", Exposure="")]
        public Melmedex.Core.DataModel.DataReference Setup = default(Melmedex.Core.DataModel.DataReference);
        [CommandParameter("SetupOnly", Exposure="")]
        public bool SetupOnly = default(bool);

        public override void ExecuteCommand(IFullContext context)
        {
            // The property is written before the connection is checked, so the stored flag changes
            // even when no connection is running.
            DataModelHelper.SetProperty<bool>(context, Setup, "SetupOnly", SetupOnly);

            DataSourceHelper helper = new DataSourceHelper(context);
            // The SimulationModel container is looked up as a source of Setup's container, because
            // the simulation connection entity lives on the model rather than on the setup.
            DataContainerReference refModelData = helper.GetSourceContainer(Setup.Container, "Melmedex.Simulation.Core.Addin:SimulationModel", false);
            // Has SIC been setup?
            DataReference SimRef = helper.GetEntity(refModelData, "SimulationConnection");
            SimulationConnection simConnection = Addin.GetSimulationConnectionObject(context, SimRef);

            if (simConnection.IsRunning())
            {
                int id = DataModelHelper.GetProperty<int>(context, Setup, "EnvironmentId");
                // An id of -1 skips the call, leaving the flag stored only in the data model.
                if (id != -1)
                    simConnection.MechanicalApplicationApi.SetGenerateInputFile(id, SetupOnly);
            }
        }
        
        public override void ValidateArguments(IFullContext context)
        {
            // Checks the entity's Type string, not the container type as in
            // SetDesignAssessmentFileCommand.
            if (!Setup.Type.Equals("SimulationSetup"))

            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }
    }
}

#pragma warning restore 1591
