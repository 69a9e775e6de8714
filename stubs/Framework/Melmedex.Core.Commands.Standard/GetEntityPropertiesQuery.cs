// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Utilities.Collections;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Commands.Standard
{
    /// <summary>Every property of an entity with its value.</summary>
    public static partial class GetEntityPropertiesQuery
    {
        public static ReadOnlyDictionary<string, object> InvokeAndWait(IQueryContext context, DataReference entity)
        {
            return context.Project.GetProperties(entity);
        }
    }
}
