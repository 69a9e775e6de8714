// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Utilities
{
    public static partial class ListOperations
    {


        public static int Count<T>(IEnumerable<T> items) { return items.Count(); }
    }
}
