// Stand-in of the host framework (see README): plain working replacement, written from its callers (018).
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Utilities
{
    public static partial class ListOperations
    {
        public static T[] GetArray<T>(IEnumerable<T> items) { return items.ToArray(); }
    }
}
