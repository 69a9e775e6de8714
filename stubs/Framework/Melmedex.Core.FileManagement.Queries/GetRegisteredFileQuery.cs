// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement.Queries
{
    /// <summary>The file registered with the project at a path, or null.</summary>
    public static partial class GetRegisteredFileQuery
    {
        public static DataReference InvokeAndWait(IQueryContext context, string path)
        {
            return context.Project.FileManager.GetRegisteredFile(path);
        }
    }
}
