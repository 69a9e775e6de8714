// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement.Queries
{
    /// <summary>The forms without a context: they run in the session's context.</summary>
    public static partial class GetRegisteredFileQuery
    {
        public static DataReference InvokeAndWait(string path)
        {
            return InvokeAndWait(CurrentContext.AsQueryContext, path);
        }
    }
}
