using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Simulation.Core
{
    /// <summary>
    /// Query to return the component reference for a given container and
    /// component base name.
    /// </summary>
    [Query("GetSimulationResultFile", Namespace = "Mechanical", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Hide)]
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationResults", "GetSimulationResultFile")]
    public class GetSimulationResultFileQuery : IQuery
    {
        /// <summary>
        /// Reference to the owning container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// A reference to the requested data entity.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> DataEntity;

        /// <summary>
        /// Returns the first SimulationResultFile entity in the container, or throws
        /// ArgumentException if there is none.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            using (context.ContainerReadLock(Container))
                foreach (var item in context.Project.GetDataReferencesByType(Container, "SimulationResultFile"))
                {
                    DataEntity.Set(item); // Note that this is a primary output, and must always be set.
                    // Returning from inside the loop releases the read lock and skips the throw
                    // below, so only the first match is used.
                    return;
                }

            // This is reached only when the enumeration is empty, after the read lock has already
            // been released.
            throw new ArgumentException(Melmedex.Core.Locale.Message.Format("{0} does not contain the required entity type {1}.", Container.Name, "SimulationResultFile"));
        }
    }
}
