// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Queries
{
    /// <summary>The base design point of the project (DP0, the one the project starts with).</summary>
    public static partial class GetBaseDesignPointQuery
    {
        public static DataReference InvokeAndWait(IQueryContext context)
        {
            return DesignPointEntity.Active(context.Project).GetDataReference();
        }
    }
}
