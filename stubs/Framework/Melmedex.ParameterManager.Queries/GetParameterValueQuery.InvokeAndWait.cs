// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Queries
{
    /// <summary>The forms without a context: they run in the session's context.</summary>
    public partial class GetParameterValueQuery
    {
        public static object InvokeAndWait(DataReference Parameter)
        {
            return InvokeAndWait(CurrentContext.AsQueryContext, Parameter);
        }
    }
}
