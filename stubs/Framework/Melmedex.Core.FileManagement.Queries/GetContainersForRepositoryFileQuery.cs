// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.FileManagement.Queries
{
    /// <summary>The containers (cells) that use the local copy of a file imported from a repository.</summary>
    public static partial class GetContainersForRepositoryFileQuery
    {
        public static List<DataContainerReference> InvokeAndWait(IQueryContext context, DataReference repositoryFile)
        {
            string local = ((RepositoryFileSourceEntity)context.Project.GetDataObject(repositoryFile)).FilePath;
            DataReference registered = context.Project.FileManager.GetRegisteredFile(local);
            if (registered == null) return new List<DataContainerReference>();
            return context.Project.GetContainers().Where(c => context.Project.FileManager.GetFilesForContainer(c).Contains(registered)).ToList();
        }
    }
}
