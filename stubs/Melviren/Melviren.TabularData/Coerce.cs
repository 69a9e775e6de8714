// Stand-in of the host's Melviren.TabularData interop helpers (not in the code base); written from their callers.
using System.Collections.Generic;

namespace Melviren.TabularData
{
    /// <summary>Turns the tabular data's iterators into enumerables.</summary>
    public static class Coerce
    {
        /// <summary>Tells whether an item is left out.</summary>
        public delegate bool Exclude<T>(T item);

        public static IEnumerable<IVariableInfo> ToEnumerable(this IVariableInfoIter iter)
        {
            return ToEnumerable(iter, null);
        }

        public static IEnumerable<IVariableInfo> ToEnumerable(IVariableInfoIter iter, Exclude<IVariableInfo> exclude)
        {
            iter.Reset();
            while (iter.MoveNext())
                if (exclude == null || !exclude(iter.Current)) yield return iter.Current;
        }

        public static IEnumerable<ISheetInfo> ToEnumerable(this ISheetInfoIter iter)
        {
            iter.Reset();
            while (iter.MoveNext()) yield return iter.Current;
        }
    }
}
