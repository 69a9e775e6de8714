// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ParameterManager.Queries
{
    public static partial class GetBaseDesignPointQuery
    {
        /// <summary>The base design point, asked in the session's root context.</summary>
        public static DataReference InvokeAndWait()
        {
            return InvokeAndWait(CurrentContext.AsQueryContext);
        }
    }
}
