// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.FileManagement.Queries
{
    /// <summary>The files registered with the project and associated with a container.</summary>
    public static partial class GetFilesForContainerQuery
    {
        public static List<DataReference> InvokeAndWait(IQueryContext context, DataContainerReference container)
        {
            return context.Project.FileManager.GetFilesForContainer(container);
        }
    }
}
