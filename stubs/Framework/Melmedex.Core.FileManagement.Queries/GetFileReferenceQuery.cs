// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement.Queries
{
    /// <summary>The file entity registered for the path (null when none is).</summary>
    public static partial class GetFileReferenceQuery
    {
        public static DataReference InvokeAndWait(IQueryContext context, string path)
        {
            return GetRegisteredFileQuery.InvokeAndWait(context, path);
        }
    }
}
