namespace Melmedex.ExternalConnectionAddin.CustomSystems.Queries
{
    using System.Collections.Generic;

    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Commands;

    /// <summary>
    /// Query that returns the entries stored under one input type in the upstream data tracked for
    /// the given container, or an empty list when that type has no entry.
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.ExternalConnectionAddin.Addin:ExternalConnectionContainer", "GetInputDataByType")]
    [Query("GetInputDataByType", Namespace = "GenericTransfer")]
    /// <summary>
    ///  This query obtains the upstream-providing data based upon a specific input type.
    /// </summary>
    public class GetInputDataByTypeQuery : IQuery
    {
        [Parameter()]
        /// <summary>
        /// The component container's reference
        /// </summary>
        public DataContainerReference Container;
        [Parameter()]
        /// <summary>
        /// The input type
        /// </summary>
        public string InputType;
        [Parameter(IsReturnValue = true)]
        /// <summary>
        /// A collection of objects representing the upstream data.
        /// </summary>
        public Output<List<object>> Data;

        /// <summary>
        /// Executes the <see cref="GetInputDataByTypeQuery"/>.
        /// </summary>
        /// <param name="context">
        ///     The context in which the query should execute.
        /// </param>
        public void Execute(IQueryContext context)
        {
            // An empty input type is rejected as well as a null one, so lookups always run with a
            // non-empty key.
            if(string.IsNullOrEmpty(this.InputType))
            {
                throw new UserReadableFailureException("InputType cannot be null or empty.  Please supply a valid input type and try again.");
            }

            // Let's obtain the common data including the upstream "UpstreamData" and the Generic Transfer Component's own properties
            DataReference sharedDataCollection = GetGenericTransferComponentUpstreamTrackerQuery.InvokeAndWait(this.Container);
            
            // Starts empty so the output is an empty list, not null, when the type has no entry.
            List<object> returningData = new List<object>();
            
            Dictionary<string, List<object>> allUpstreamData;
            // The read lock covers only fetching the dictionary reference; the lookup and copy
            // below run after it is released.
            using (context.ContainerReadLock(sharedDataCollection.Container))
            {
                 allUpstreamData = (Dictionary<string, List<object>>)context.Project.GetProperty(sharedDataCollection, "UpstreamData");
            }
            if (allUpstreamData.ContainsKey(InputType))
            {
                // Copies the stored list so callers changing the result do not alter the upstream
                // data.
                returningData = new List<object>(allUpstreamData[InputType]);
            }
            Data.SetIfNotNull(returningData);
        }
    }
}
