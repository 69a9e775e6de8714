/*
 * Holds a read lock on Container while it looks up the container's "ICEData" data references, and
 * sets PropertiesEntity to the first of them.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ICEngine.Queries
{
    /// <summary>The ICE cell's entity whose properties the properties view shows: its ICEData.</summary>
    [Query("GetICEComponentProperties")]
    public partial class GetICEComponentPropertiesQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public Output<DataReference> PropertiesEntity;

        public void Execute(IQueryContext context)
        {
            using (context.ContainerReadLock(Container))
            {
                // Container must hold at least one ICEData reference, since indexing an empty list
                // throws.
                PropertiesEntity.Set(context.Project.GetDataReferencesByType(Container, "ICEData")[0]);
            }
        }
    }
}
