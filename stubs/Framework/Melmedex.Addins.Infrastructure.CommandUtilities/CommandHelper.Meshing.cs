// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Addins.Infrastructure.CommandUtilities
{
    public abstract partial class CommandHelper
    {
        /// <summary>Reads a property of an entity.</summary>
        protected static T GetProperty<T>(IQueryContext context, DataReference reference, string property)
        {
            return DataModelHelper.GetProperty<T>(context, reference, property);
        }
    }
}
