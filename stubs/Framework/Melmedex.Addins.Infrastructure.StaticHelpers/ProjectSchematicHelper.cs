// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    public static partial class ProjectSchematicHelper
    {
        /// <summary>The container's entities of the type, read under its lock.</summary>
        public static IList<DataReference> GetDataReferencesByType(IQueryContext context, DataContainerReference containerReference, string typeName)
        {
            using (context.ContainerReadLock(containerReference))
            {
                return new List<DataReference>(context.Project.GetDataReferencesByType(containerReference, typeName));
            }
        }

        /// <summary>The cell's upstream containers modified since their last refresh, by data type.</summary>
        public static SourceContainerDictionary GetModifiedUpstreamContainers(IQueryContext context, DataContainerReference container)
        {
            var modified = new Output<SourceContainerDictionary>();
            GetModifiedUpstreamContainersQuery.InvokeAndWait(context, container, modified);
            return modified.Get();
        }
    }
}
