// Stand-in of the host framework (see README): plain working replacement, written from the EngineeringData callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ParameterManager.Queries
{
    /// <summary>Whether a parameter exposes the entity property.</summary>
    public static partial class IsEntityPropertyParameterizedQuery
    {
        public static bool InvokeAndWait(IQueryContext context, DataReference entity, string propertyName)
        {
            return GetParametersForEntityPropertyQuery.InvokeAndWait(context, entity, propertyName).Count > 0;
        }
    }
}
