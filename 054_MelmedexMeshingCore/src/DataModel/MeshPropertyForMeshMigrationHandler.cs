using System;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;

namespace Melmedex.Meshing.Core.DataModel
{
    /// <summary>
    /// Manage the migration of the MeshProperty 
    /// </summary>
    public class MeshPropertyForMeshMigrationHandler
    {

        /// <summary>
        /// Add the mesh properties to the models of projects saved before version 16.1
        /// </summary>
        /// <param name="context">The context used for the migration.</param>
        /// <param name="addin">The mesh addin</param>
        public static void Migrate(PersistenceContext context, Addin addin)
        {
            // Projects saved at version 16.1 or later already have mesh properties. Only older
            // projects get them added.
            System.Version v161 = new System.Version(16, 1, 0, 0);

            // Don't do this if the project is at 161 or later.
            if (addin.PersistedVersion >= v161)
            {
                return;
            }

            // Every model container of type SimulationModel gets its properties, whatever state it
            // is in.
            AddSimulationMeshPropertiesForModels(context);
        }

        private static void AddSimulationMeshPropertiesForModels(PersistenceContext context)
        {
            
            // The container type string must match the ContainerTypes given on MeshProperties.
            foreach (DataContainerReference container in context.CommandContext.Project.GetContainersByType("Melmedex.Meshing.Core.Addin:SimulationModel"))
            {
                AddSimulationMeshProperties(context.CommandContext, container);
            }
        }

        private static void AddSimulationMeshProperties(IFullContext context, DataContainerReference modelContainerReference)
        {
             Commands.CreateModelContainer.CreateMeshProperties(context, modelContainerReference);            
        }
    }
}
