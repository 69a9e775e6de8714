// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic.Queries
{
    /// <summary>Whether the project update running now updates the container: it does so when the container is modified.</summary>
    public static partial class WillContainerBeUpdatedQuery
    {
        public static bool InvokeAndWait(IQueryContext context, DataContainerReference container)
        {
            return context.Project.IsModified(container);
        }
    }
}
