// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement.Queries
{
    /// <summary>The project's files imported from a repository (their RepositoryFileSource entities).</summary>
    public static partial class GetRepositoryFilesQuery
    {
        public static DataReferenceSet InvokeAndWait(IQueryContext context)
        {
            return context.Project.FileManager.RepositoryFiles;
        }

        public static DataReferenceSet InvokeAndWait()
        {
            return InvokeAndWait(CurrentContext.AsQueryContext);
        }
    }
}
