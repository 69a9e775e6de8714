// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement.Queries
{
    /// <summary>The registered file type a file belongs to, found by its extension (GetFileTypeQuery).</summary>
    public static partial class GetFileTypeOfFileQuery
    {
        public static DataReference InvokeAndWait(IQueryContext context, string filePath)
        {
            return GetFileTypeQuery.InvokeAndWait(context, filePath);
        }
    }
}
