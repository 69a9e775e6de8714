// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Utilities
{
    public static partial class ListOperations
    {
        public static bool IsEmpty<T>(IEnumerable<T> items)
        {
            return items == null || !items.Any();
        }

        public static T First<T>(IEnumerable<T> items)
        {
            return items.First();
        }

        /// <summary>The first item, or the default when there is none.</summary>
        public static T TryFirst<T>(IEnumerable<T> items)
        {
            return items == null ? default(T) : items.FirstOrDefault();
        }

        /// <summary>The one item; more or fewer is an error.</summary>
        public static T GetSingleItem<T>(IEnumerable<T> items)
        {
            return items.Single();
        }

        public static List<T> Create<T>(params T[] items)
        {
            return new List<T>(items);
        }
    }
}
