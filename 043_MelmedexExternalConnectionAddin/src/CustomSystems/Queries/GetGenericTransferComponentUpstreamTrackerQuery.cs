using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ExternalConnectionAddin.CustomSystems.Commands;
using Melmedex.Utilities;

namespace Melmedex.ExternalConnectionAddin.CustomSystems.Queries
{
    /// <summary>
    /// Returns the upstream tracker of a generic transfer component: the object that
    /// CreateGenericTransferComponentCommand creates in the container to share the upstream data,
    /// types and connections.
    /// </summary>
    [Query("GetGenericTransferComponentUpstreamTracker")]
    public partial class GetGenericTransferComponentUpstreamTrackerQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsReturnValue = true, IsOptional = true)]
        public Output<DataReference> UpstreamTracker;

        public void Execute(IQueryContext context)
        {
            using (context.ContainerReadLock(Container))
            {
                UpstreamTracker.Set(ListOperations.First(context.Project.GetDataReferencesByType(Container, CreateGenericTransferComponentCommand.UpstreamTrackingTypeSuffix)));
            }
        }
    }
}
