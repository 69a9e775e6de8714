/*
 * Returns the first "StaticOptionsForCdb" entity found in the given container through the output
 * parameter, reading it under the container's read lock, and throws ArgumentException when the
 * container has no such entity.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.Simulation.Core
{
    [Query("GetStaticOptionsForCdb", Exposure = ExposureLevel.Infrastructure, Namespace = "Mechanical")]
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationResults", "GetStaticOptionsForCdb")]
    public partial class GetStaticOptionsForCdbQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> DataEntity;

        public void Execute(IQueryContext context)
        {
            // The using block keeps the read lock for the whole enumeration and releases it on the
            // early return as well.
            using (context.ContainerReadLock(Container))
            {
                foreach (DataReference simulationEntity in context.Project.GetDataReferencesByType(Container, "StaticOptionsForCdb"))
                {
                    // Only the first match is returned, and any further entities of this type are
                    // ignored.
                    DataEntity.Set(simulationEntity);
                    return;
                }
            }
            // This is reached only when the enumeration yields nothing, after the lock has already
            // been released.
            throw new ArgumentException(Message.Format("{0} does not contain the required entity type {1}.",
                                                        Container.Name, "StaticOptionsForCdb"));
        }
    }
}
