// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Addins.Infrastructure.Utilities
{
    public static partial class FunctionalOperations
    {
        /// <summary>Calls the action on every item.</summary>
        public static void Iterate<T>(Action<T> action, IEnumerable<T> items)
        {
            foreach (T item in items) action(item);
        }

        /// <summary>The function's results for the items, in order.</summary>
        public static TResult[] MapWithTypeChange<T, TResult>(Func<T, TResult> function, IEnumerable<T> items)
        {
            return items.Select(function).ToArray();
        }
    }
}
