// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.Units;

namespace Melmedex.Units.Queries
{
    /// <summary>The unit systems offered to the user: the stand-in suppresses none.</summary>
    public static partial class GetUnSuppressedUnitSystemsInvoker
    {
        public static IEnumerable<string> InvokeAndWait(IQueryContext context)
        {
            return UnitsManager.GetUnitSystemNames();
        }
    }
}
