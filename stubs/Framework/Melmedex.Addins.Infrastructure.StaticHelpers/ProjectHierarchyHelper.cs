// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    public partial class ProjectHierarchyHelper
    {
        /// <summary>The id (directory name) of the system that holds the container.</summary>
        public static string GetSystemIdForContainer(IQueryContext context, DataContainerReference container)
        {
            return GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, container);
        }
    }
}
