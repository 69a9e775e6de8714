using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;
using Melmedex.Utilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Scripting;
using Melmedex.Simulation.Core.Commands;
using ResultDataModel = Melmedex.Simulation.Core.DataModel;

namespace Melmedex.Simulation.Core
{
    /// <summary>
    /// Migrator for adding MeshPropertyForModel object.
    /// If the version is less than 161.0, it will add MeshPropertyForModel object
    /// under ParameterAdapter object
    /// </summary>
    public class MeshPropertyForModelMigrationHandler
    {
        /// <summary>
        /// Add SimulationMeshProperty object for simulation model due to addition of Meshing addin
        /// </summary>
        /// <param name="context"></param>
        /// <param name="addin"></param>
        public static void Migrate(PersistenceContext context, Addin addin)
        {
            // Models saved at 16.1 or later already hold the mesh property object.
            System.Version version = new System.Version(16, 1, 0, 0);
            if (addin.PersistedVersion >= version)
            {
                return;
            }

            AddSimulationMeshPropertiesForModels(context);
        }

        private static void AddSimulationMeshPropertiesForModels(PersistenceContext context)
        {
            // Every simulation model container in the project gets the object, not only the one
            // being loaded.
            foreach (DataContainerReference modelContainerReference in context.CommandContext.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationModel"))
            {
                AddSimulationMeshProperties(context.CommandContext, modelContainerReference);
            }
        }
        private static void AddSimulationMeshProperties(IFullContext context, DataContainerReference modelContainerReference)
        {
            // Call CreateModelContainer.CreateSimulationMeshProperties to get DataReference for the new created SimulationMeshProperty object
            // That function will add the new data reference to the corresponding ParameterAdapter
            CreateModelContainer.CreateSimulationMeshProperties(context, modelContainerReference);
        }
    }
}
