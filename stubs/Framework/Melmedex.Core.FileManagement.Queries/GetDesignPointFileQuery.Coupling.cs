// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement.Queries
{
    public partial class GetDesignPointFileQuery
    {
        /// <summary>The file of the current design point.</summary>
        public static DataReference InvokeAndWait(IQueryContext context, DataReference FileReference)
        {
            return InvokeAndWait(context, FileReference, null);
        }
    }
}
