/*
 * Reports whether the simulation behind a SimulationModel container is running. ValidateArguments
 * rejects any container of another type. ExecuteCommand finds the container's connection object,
 * asks it for its state and writes the result to the IsRunning output.
 */
using System;

using Melmedex.Core.Commands;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;

using Melmedex.Simulation.Core.DataModel;

namespace Melmedex.Simulation.Core.Commands
{
    [CommandAttribute("IsSimulationRunning", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Internal, Namespace="Mechanical")]
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationModel", "IsRunning")]

    public class IsSimulationRunning : CommandHelper
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsReturnValue = true)]
        public Output<bool> IsRunning;

        public override void ExecuteCommand(IFullContext context)
        {
            DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
            // The container's "SimulationConnection" entity is looked up first, and the add-in
            // uses that reference, not the container itself, to find the connection object.
            DataReference containerRef = dataSourceHelper.GetEntity(this.Container, "SimulationConnection");
            SimulationConnection simulationConnection = Addin.GetSimulationConnectionObject(context, containerRef);
            if(simulationConnection.IsRunning())
                Output.SetIfNotNull(this.IsRunning, true);
            else
                Output.SetIfNotNull(this.IsRunning, false);
        }

        public override void ValidateArguments(IFullContext context)
        {
            string containerType = context.Project.GetContainerType(Container);
            // The comparison is exact and case-sensitive, so any other container type name, even
            // one that differs only in casing, makes validation throw.
            if (!containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationModel"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }
    }
}
