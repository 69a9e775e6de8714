// Stand-in of the host framework (see README): written from part 017's calls.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ParameterManager.Queries
{
    public partial class GetParameterizedEntityPropertiesQuery
    {
        /// <summary>The entity the parameter is defined on, whatever its container.</summary>
        public static ParameterizedEntityPropertiesCollection InvokeAndWait(IQueryContext context, DataReference Parameter)
        {
            return InvokeAndWait(context, Parameter, null);
        }
    }
}
