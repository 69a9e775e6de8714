// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    public static partial class ProjectSchematicHelper
    {
        public static bool IsAddinLoaded(IQueryContext context, string addinName)
        {
            return context.IsAddinLoaded(addinName);
        }
    }
}
