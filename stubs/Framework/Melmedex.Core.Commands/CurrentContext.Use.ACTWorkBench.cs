// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    public static partial class CurrentContext
    {
        /// <summary>Makes the context the current one on this thread until the result is disposed (every context of the
        /// stand-in is a full one).</summary>
        public static IDisposable Use(IQueryContext context)
        {
            return Use((IFullContext)context);
        }
    }
}
