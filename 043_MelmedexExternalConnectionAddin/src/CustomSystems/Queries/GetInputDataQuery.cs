/*
 * Returns the upstream data of a generic-transfer component. It resolves the component's upstream
 * tracker from the given container, then reads the tracker's "UpstreamData" property under a read
 * lock on the tracker's container. The string-keyed dictionary it finds is passed back through the
 * Data output.
 */
using System.Collections.Generic;
using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ExternalConnectionAddin.CustomSystems.Queries
{
    /// <summary>
    ///  This query provides obtains upstream-providing data.
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.ExternalConnectionAddin.Addin:ExternalConnectionContainer", "GetInputData")]
    [Query("GetInputData",
        Namespace="GenericTransfer")]
    public class GetInputDataQuery : IQuery
    {
        #region Query Arguments
        /// <summary>
        ///  The component container's reference
        /// </summary>
        [Parameter]
        public DataContainerReference Container = default;

        // Return Values
        /// <summary>
        ///  A dictionary of upstream data organized by input data type.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<Dictionary<string, List<object>>> Data = default;
        #endregion

        #region Query Implementation

        public void Execute(IQueryContext context)
        {
            // The tracker is found by a nested query before any lock is taken, and its Container
            // decides which container gets locked.
            DataReference genericTransferComponentTracker = GetGenericTransferComponentUpstreamTrackerQuery.InvokeAndWait(Container);
            Dictionary<string, List<object>> upstreamDataCopy;
            // The read lock covers only the property read and is released before the output is
            // set.
            using (context.ContainerReadLock(genericTransferComponentTracker.Container))
            {
                // The cast turns a null property into a null variable, but throws if the property
                // holds another type.
                upstreamDataCopy = (Dictionary<string, List<object>>)context.Project.GetProperty(genericTransferComponentTracker, "UpstreamData");
            }
            Output.SetIfNotNull(Data, upstreamDataCopy);
        }
        #endregion
    }
}
