// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Queries
{
    /// <summary>The project's parameters of one usage (input or output).</summary>
    public static partial class GetAllParametersByUsageQuery
    {
        public static List<DataReference> InvokeAndWait(ParameterUsage usage)
        {
            var project = CurrentContext.AsQueryContext.Project;
            return ParameterEntity.Parameters(project).GetDataObjectsByType<ParameterEntity>().Where(p => p.Usage == usage).Select(p => p.GetDataReference()).ToList();
        }
    }
}
