/*
 * Lets a 1-based automation collection be walked with foreach or LINQ, yielding its items lazily
 * from index 1 to Count.
 */
using Melmedex.Common.Interop.DSObjectsAuto;
using System;
using System.Collections.Generic;

namespace MechanicalTools
{
    static class Helper
    {
        public static IEnumerable<Object> AsEnumerable(this IDSCollectionAuto collection)
        {
            for (int i = 0; i < collection.Count; i++)
                yield return collection[i + 1];
        }
    }
}
