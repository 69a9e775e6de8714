/*
 * Returns, through an output parameter, the first data reference of type "VistaTFSetup" found in
 * the given container.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;

namespace Melmedex.VistaTF.DataModel.Queries
{
    [Query("GetThroughflowSetupDataProperties", Namespace = "Turbo", Exposure = Core.DataSpecs.ExposureLevel.API)]
    public class GetThroughflowSetupDataPropertiesQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public Output<DataReference> PropertiesEntity;

        public void Execute(IQueryContext context)
        {
            // The read lock is held for the whole lookup, so the container is read under its lock.
            using (context.ContainerReadLock(Container))
            {
                // Set is called without a null check, so PropertiesEntity must be supplied.
                PropertiesEntity.Set(ListOperations.First<DataReference>(context.Project.GetDataReferencesByType(Container, "VistaTFSetup")));
            }
        }
    }
}
