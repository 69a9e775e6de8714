// Stand-in of the host framework (see README): written from part 017's calls.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Queries
{
    public static partial class GetAllParametersByUsageQuery
    {
        /// <summary>As above, in the context given.</summary>
        public static DataReferenceSet InvokeAndWait(IQueryContext context, ParameterUsage usage)
        {
            return new DataReferenceSet(ParameterEntity.Parameters(context.Project).GetDataObjectsByType<ParameterEntity>()
                .Where(p => p.Usage == usage).Select(p => p.GetDataReference()));
        }
    }
}
