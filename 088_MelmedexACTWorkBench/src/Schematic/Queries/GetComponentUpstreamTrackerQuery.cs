/*
 * Finds the references of the upstream-tracking type inside the given container while holding that
 * container's read lock, and returns the first one found as the query's output.
 */
using System.Collections.Generic;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;

using Melmedex.ACT.WorkBench.Schematic;

using System.CodeDom.Compiler;

namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
    /// <summary>
    /// This query returns the upstream tracker object from the supplied Container.
    /// </summary>
    [Query("GetComponentUpstreamTracker", Namespace = "ACT", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Public)]
    public partial class GetComponentUpstreamTrackerQuery : IQuery
    {
        /// <summary>The component container's reference</summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>The upstream tracker reference.</summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> UpstreamTracker;

        public void Execute(IQueryContext context)
        {
            DataReference upstreamTrackerRef = null;
            using (context.ContainerReadLock(Container))
            {
                // Matches entries in Container by the upstream-tracking type suffix from
                // Utilities.
                List<DataReference> trackers = context.Project.GetDataReferencesByType(Container, Utilities.UpstreamTrackingTypeSuffix);

                // Only the first match is returned when several exist; an empty list makes the
                // indexer throw, so no output is set.
                upstreamTrackerRef = trackers[0];
            }

            // The output is written after the read lock has been released, from the local that was
            // filled inside the lock.
            Melmedex.Core.Commands.Output.SetIfNotNull<DataReference>(UpstreamTracker, upstreamTrackerRef);

        }
    }
}
