/*
 * Answers a query for the stored connection names by reading them from the client API's
 * ConnectionFactory and passing them back through an Output object that the caller holds.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;

namespace Melmedex.EKM.Commands
{
    /// <summary>
    /// Returns all the stored connection names.
    /// </summary>
    [Query("GetConnectionNames", Exposure=ExposureLevel.RPC)]
    public partial class GetConnectionNamesQuery : IQuery
    {
        [Parameter(IsReturnValue=true)]
        public Output<IEnumerable<string>> ReturnValue { get; set; }

        public void Execute(IQueryContext context)
        {
            // ReturnValue must already be set, and each generated invoke helper calls
            // SetReturnValue before it invokes the query.
            ReturnValue.Set(com.melmedex.ingress.client.api.ConnectionFactory.GetConnectionNames());
        }
    }
}
