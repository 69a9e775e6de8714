// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    public static partial class ProjectSchematicHelper
    {
        public static IList<DataReference> GetDataReferencesByType(IQueryContext context, DataContainerReference container, string type)
        {
            using (context.ContainerReadLock(container))
            {
                return context.Project.GetDataReferencesByType(container, type);
            }
        }
    }
}
