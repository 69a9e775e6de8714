/*
 * Reads, under the container's read lock, all ForteSolutionData references in the given container
 * and returns them as one DataReferenceSet.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ForteAddin.Queries
{
    /// <summary>The Forte Solution cell's entity whose properties the properties view shows: its ForteSolutionData.</summary>
    [Query("GetForteSolutionComponentProperties")]
    public class GetForteSolutionComponentPropertiesQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public Output<DataReferenceSet> PropertiesEntities;

        public void Execute(IQueryContext context)
        {
            using (context.ContainerReadLock(Container))
            {
                // Set is called directly rather than through SetIfNotNull, so the caller has to
                // pass this output.
                PropertiesEntities.Set(new DataReferenceSet(context.Project.GetDataReferencesByType(Container, "ForteSolutionData")));
            }
        }
    }
}
