// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    public partial class ProjectHierarchyHelper
    {
        /// <summary>The system that holds the container.</summary>
        public static DataReference GetSystemReferenceFromContainer(IQueryContext context, DataContainerReference container)
        {
            return GetSystemForUniqueSystemDirectoryNameQuery.InvokeAndWait(context, GetSystemIdForContainer(context, container));
        }

        /// <summary>The container of that type in the system, or null.</summary>
        public static DataContainerReference GetDataContainerReferenceByContainerType(string containerType, IQueryContext context, DataReference system)
        {
            return context.Project.GetContainersByType(containerType)
                .FirstOrDefault(c => Equals(GetSystemReferenceFromContainer(context, c), system));
        }
    }
}
