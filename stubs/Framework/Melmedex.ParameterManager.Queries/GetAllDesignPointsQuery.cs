// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Queries
{
    /// <summary>The project's design points, the active one included.</summary>
    public static partial class GetAllDesignPointsQuery
    {
        public static DataReferenceSet InvokeAndWait(IQueryContext context)
        {
            DesignPointEntity.Active(context.Project);
            return new DataReferenceSet(ParameterEntity.Parameters(context.Project).GetDataObjectsByType<DesignPointEntity>().Select(d => d.GetDataReference()));
        }
    }
}
