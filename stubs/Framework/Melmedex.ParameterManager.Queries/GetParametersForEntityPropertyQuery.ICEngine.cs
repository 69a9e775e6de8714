// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ParameterManager.Queries
{
    public static partial class GetParametersForEntityPropertyQuery
    {
        public static DataReferenceSet InvokeAndWait(DataReference entity, string propertyName)
        {
            return InvokeAndWait(CurrentContext.AsQueryContext, entity, propertyName);
        }
    }
}
