using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;

namespace Melmedex.Simulation.Core
{
    /// <summary>
    /// Query to return the reference to the container's MeshProperties data entity
    /// </summary>
    [Query("GetMeshProperties", Namespace = "Mechanical", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Hide)]
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationModel", "GetMeshProperties")]
    public class GetSimulationMeshPropertiesQuery : IQuery
    {
        /// <summary>
        /// Data Container for a Mesh component.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// The Data Entity containing settings for this component.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> DataEntity;

        /// <summary>
        /// Looks up the container's SimulationMeshProperties entity and returns it, throwing
        /// ArgumentException if the container has none.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            DataReference entity;

            // The read lock is held across both the lookup and the Set, so the returned reference
            // matches the container state that was read.
            using (context.ContainerReadLock(Container))
            {
                // If several entities of this type exist, only the first one is returned.
                entity = context.Project.GetDataReferencesByType(Container, "SimulationMeshProperties").TryFirst();

                // A missing entity is reported as an error rather than returned as null, because
                // the primary output must be set.
                if (entity == null)
                    throw new ArgumentException(Melmedex.Core.Locale.Message.Format("{0} does does not contain the required entity type {1}.", Container.Name, "SimulationMeshProperties"));

                DataEntity.Set(entity); // Note that this is a primary output, and must always be set.
            }
        }
    }
}
