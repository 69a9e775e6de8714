// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Addins.Infrastructure.Utilities
{
    public static partial class FunctionalOperations
    {
        /// <summary>Applies the function to the pairs of items at the same place in both sequences.</summary>
        public static TResult[] Map2<T1, T2, TResult>(Func<T1, T2, TResult> function, IEnumerable<T1> first, IEnumerable<T2> second)
        {
            return first.Zip(second, function).ToArray();
        }
    }
}
