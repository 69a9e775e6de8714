// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Utilities
{
    public static partial class ListOperations
    {
        public static List<T> Create<T>(params T[] items) { return new List<T>(items); }

        /// <summary>The first item, or the default value of an empty list.</summary>
        public static T TryFirst<T>(IEnumerable<T> items) { return items.FirstOrDefault(); }

        public static int Count<T>(IEnumerable<T> items) { return items.Count(); }
    }
}
