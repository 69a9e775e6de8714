/*
 * Query that hands back a reference to the first "CFDResults" data object in the given container,
 * looked up while holding that container's read lock.
 */
namespace Melmedex.CFX.CFDPost.Commands
{
    using System.Linq;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Utilities;

    [Query("GetResultsProperties", Namespace="CFX", Exposure=ExposureLevel.Public)]
    public class GetResultsPropertiesQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;
        [Parameter]
        public Output<DataReference> PropertiesEntity;

        public void Execute(IQueryContext context)
        {
            using (context.ContainerReadLock(Container))
            {
                // First throws InvalidOperationException when the container has no "CFDResults"
                // object; the lock is still released by the using block.
                PropertiesEntity.Set(context.Project.GetDataReferencesByType(Container, "CFDResults").First<DataReference>());
            }
        }
    }
}
