// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Queries
{
    /// <summary>Design points with an update pending in a background task: this host runs no background tasks.</summary>
    public static class GetPendingDesignPointsQuery
    {
        public static DataReferenceSet InvokeAndWait(IQueryContext context, bool includeRunning)
        {
            return new DataReferenceSet(Enumerable.Empty<DataReference>());
        }
    }

    /// <summary>The input parameters, most important first: in the order they were made (this host ranks no other way).</summary>
    public static class GetInputParametersByImportanceQuery
    {
        public static List<DataReference> InvokeAndWait(IQueryContext context, DataReference[] designPoints, bool enabledOnly)
        {
            return ParameterEntity.Parameters(context.Project).GetDataObjectsByType<ParameterEntity>()
                .Where(p => !p.IsOutput).Select(p => p.GetDataReference()).ToList();
        }
    }
}
