/*
 * Reads the given data container under a read lock and returns, as the query's output, the first
 * data reference of the meshing transfer type found in it.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;

namespace Melmedex.ICEMCFD
{
    [Query("MeshContainerPropertyQuery")]
    public class MeshContainerPropertyQuery : IQuery
    {
        #region Parameters

        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsReturnValue = true)]
        public Output<DataReference> PropertiesEntity;

        #endregion

        #region Execute

        public void Execute(IQueryContext context)
        {
            // The lock covers the lookup and is released when the block exits, even if the lookup
            // throws.
            using (context.ContainerReadLock(Container))
            {
                // Only element zero is kept; any further references of that type are ignored.
                PropertiesEntity.Set(context.Project.GetDataReferencesByType(Container, Constants.MeshingTransferType)[0]);
            }
        }

        #endregion
    }
}
