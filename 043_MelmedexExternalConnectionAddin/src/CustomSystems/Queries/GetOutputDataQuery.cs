using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.Collections.Generic;
using Melmedex.Core.Locale;
using Melmedex.Core.Commands;

namespace Melmedex.ExternalConnectionAddin.CustomSystems.Queries
{

    /// <summary>
    ///     This query obtains the output data exposed by the component represented by the supplied container.
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.ExternalConnectionAddin.Addin:ExternalConnectionContainer", "GetOutputData")]
    [Query("GetOutputData", Namespace = "GenericTransfer")]
    public class GetOutputDataQuery : IQuery
    {

        /// <summary>
        /// The component container's reference
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// A dictionary containing the component's output data, organized by output type string.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<Dictionary<string,List<DataReference>>> Data;

        /// <summary>
        /// Groups the component's output references by their Type string; each list holds a
        /// reference at most once, kept in first-seen order.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            DataReferenceSet drf = GetGenericTransferComponentOutputObjectsQuery.InvokeAndWait(Container);
            var returnData = new Dictionary<string, List<DataReference>>();

            foreach (var dr in drf)
            {
                var typeStr = dr.Type;

                if (returnData.ContainsKey(typeStr))
                {
                    if (! returnData[typeStr].Contains(dr))
                    {
                        returnData[typeStr].Add(dr);
                    }
                }
                else
                {
                    // The first reference of a type opens its list, so every key present maps to a
                    // list with at least one entry.
                    returnData[typeStr] = new List<DataReference>(new DataReference[] { dr });
                }
            }

            Output.SetIfNotNull(Data, returnData);
        }
    }
}
