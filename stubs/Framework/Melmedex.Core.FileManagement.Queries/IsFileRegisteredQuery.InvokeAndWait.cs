// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement.Queries
{
    /// <summary>The forms without a context: they run in the session's context.</summary>
    public static partial class IsFileRegisteredQuery
    {
        public static bool InvokeAndWait(DataReference file, string designPoint)
        {
            return InvokeAndWait(CurrentContext.AsQueryContext, file, designPoint);
        }
    }
}
