// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    public partial class ProjectHierarchyHelper
    {
        public static SourceContainerDictionary GetSourcesForContainer(IQueryContext context, DataContainerReference container)
        {
            return GetSourcesForContainerQuery.InvokeAndWait(context, container);
        }

        public static DataReference GetSystemForContainer(IQueryContext context, DataContainerReference container)
        {
            return GetSystemReferenceFromContainer(context, container);
        }
    }
}
