// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement.Queries
{
    /// <summary>The registered file type of a file, found from its path as GetFileTypeQuery finds it.</summary>
    public static partial class GetFileTypeOfFileQuery
    {
        public static DataReference InvokeAndWait(IQueryContext context, string FilePath)
        {
            return GetFileTypeQuery.InvokeAndWait(context, FilePath);
        }
    }
}
