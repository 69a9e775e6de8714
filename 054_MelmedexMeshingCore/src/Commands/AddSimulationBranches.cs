/*
 * Resolves the simulation model behind a meshing container and, when its meshing application
 * connection is live, tells the downstream mechanical containers that their outputs were
 * generated. ExecuteCommand does the work through DataSourceHelper and the add-in's static
 * helpers. ValidateArguments checks the container type, and Call runs the command in-process.
 */
#pragma warning disable 1591

namespace Melmedex.Meshing.Core.Commands
{
    using System;
    using Melmedex.Addins.Infrastructure.CommandUtilities;
    using Melmedex.Core;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Locale;
    using Melmedex.Utilities;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Melmedex.ProjectSchematic.Queries;
    

    [Command("AddSimulationBranches", Exposure = ExposureLevel.Internal, Namespace = "Meshing")]
    public class AddSimulationBranches : CommandHelper
    {
        /// <summary>
        /// The container passed by the caller; both ExecuteCommand and ValidateArguments read it.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        public override void ExecuteCommand(IFullContext context)
        {
            DataSourceHelper helper = new DataSourceHelper(context);
            // Returns null when no container of the SimulationModel type can be reached from
            // Container, and the command then ends without signaling anything.
            DataContainerReference simModel = helper.GetSourceContainer(Container, "Melmedex.Meshing.Core.Addin:SimulationModel");
            if (simModel == null)
            {
                return;
            }
            helper.GetEntity(simModel, "MechanicalModel");
            DataReference simConnection = helper.GetEntity(simModel, "SimulationConnection");
            Melmedex.Meshing.Core.DataModel.SimulationConnection connection = Addin.GetSimulationConnectionObject(context, simConnection);
            // Nothing is signaled when there is no connection object or its application is not
            // running, so a closed meshing session leaves downstream states untouched.
            if (connection != null && connection.IsRunning())
            {
                if (Addin.StaticHelper.ProjectEverSaved)
                {
                    connection.MeshingApplicationApi.SetProjectSaved();
                }
                // Each component is mapped to its owning system and every mechanical container in
                // that system is signaled, so a system reached through several components is
                // signaled once per component.
                ReadOnlyCollection<DataReference> refs = GetComponentsForContainerQuery.InvokeAndWait(context, simModel, true);
                foreach (DataReference refer in refs)
                {
                    DataReference geoModel = Addin.GetSystemFromCell(context, refer);
                    List<DataContainerReference> customSendAddinContainers = ProjectHierarchyHelpers.GetAllMechanicalContainersInSystem(context, geoModel);
                    foreach (DataContainerReference customSendAddinContainer in customSendAddinContainers)
                    {
                        StateHelper.SignalOutputsGeneratedOnInternalTypes(context, customSendAddinContainer);
                    }
                }
            }
        }

        public override void ValidateArguments(IFullContext context)
        {
            string containerType = context.Project.GetContainerType(Container);
            if (!containerType.StartsWith("Melmedex.Meshing.Core.Addin"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        /// <summary>
        /// Runs ExecuteCommand at once on a new instance, so ValidateArguments is not applied on
        /// this path.
        /// </summary>
        public static void Call(IFullContext context, DataContainerReference Container)
        {
            new AddSimulationBranches() { Container = Container }.ExecuteCommand(context);
        }
    }
}
#pragma warning restore 1591
