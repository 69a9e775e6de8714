// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Queries
{
    /// <summary>Every parameter of the project.</summary>
    public static partial class GetAllParametersQuery
    {
        public static DataReferenceSet InvokeAndWait(IQueryContext context)
        {
            var set = new DataReferenceSet();
            foreach (ParameterEntity parameter in ParameterEntity.Parameters(context.Project).GetDataObjectsByType<ParameterEntity>())
                set.Add(parameter.GetDataReference());
            return set;
        }
    }
}
