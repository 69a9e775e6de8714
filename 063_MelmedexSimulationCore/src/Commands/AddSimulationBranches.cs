/*
 * Runs a hidden command that synchronizes the branches of a simulation container, but only when
 * the container's connection reports it is running. The synchronization happens while the editor
 * is locked. Afterwards, the connected application's project is marked saved if the project has
 * been saved before. ValidateArguments rejects containers whose type name lacks the add-in prefix.
 * Call sets the container and runs ExecuteCommand directly, so ValidateArguments is not run on
 * that path.
 */
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Core.Locale;
using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.Simulation.Core.Commands
{
    [Command("AddSimulationBranches",
               Namespace = "Mechanical",
               Exposure = ExposureLevel.Hidden)]
    public class AddSimulationBranches : CommandHelper
    {
        [Parameter]
        public DataContainerReference Container;

        public override void ExecuteCommand(IFullContext context)
        {
            DataSourceHelper helper = new DataSourceHelper(context);
            var simulationContainer = helper.GetSourceContainer(Container, "Melmedex.Simulation.Core.Addin:SimulationModel", false);

            // A null result means no matching source container was found, and the command ends
            // with no change.
            if (simulationContainer == null) return;
            helper.GetEntity(simulationContainer, "MechanicalModel");
            var simulationConnectionDataRef = helper.GetEntity(simulationContainer, "SimulationConnection");
            SimulationConnection simulationConnectionDataObj = Addin.GetSimulationConnectionObject(context, simulationConnectionDataRef);

            // A missing connection object or one that is not running also ends the command, so
            // nothing is synchronized and nothing is marked saved.
            if (simulationConnectionDataObj != null && simulationConnectionDataObj.IsRunning())
            {
                BranchProcessor proc = new BranchProcessor(context);
                try
                {
                    // The lock covers only the synchronization, and the using block releases it
                    // even if SynchronizeBranches throws.
                    using (new EditorLocker(context, simulationContainer))
                    {
                        proc.SynchronizeBranches(simulationContainer);
                    }
                }
                catch (ApplicationBusyException)
                {
                    // A busy application ends the command quietly, and the project is then not
                    // marked saved.
                    return;
                }
                //Connect API calls cause project dirty events to fire so do this only if we have already set the project as saved after it opened
                if (Addin.StaticHelper.ProjectEverSaved)
                {
                    simulationConnectionDataObj.MechanicalApplicationApi.SetProjectSaved();
                }
            }
        }
        public override void ValidateArguments(IFullContext context)
        {
            string containerType = context.Project.GetContainerType(Container);
            // For example, the type named in ExecuteCommand,
            // "Melmedex.Simulation.Core.Addin:SimulationModel", passes this check, while any type
            // without that prefix throws.
            if (!containerType.StartsWith("Melmedex.Simulation.Core.Addin"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        public static void Call(IFullContext context, DataContainerReference Container)
        {
            // The command is built with only the container set, so no other fields are prepared
            // before execution.
            var command = new AddSimulationBranches { Container = Container };
            command.ExecuteCommand(context);
        }
    }
}
