// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections;

namespace Melmedex.Utilities
{
    public static partial class ListOperations
    {
        /// <summary>The list's item at the index; null where the list is shorter.</summary>
        public static object TryItemAt(uint index, IEnumerable list)
        {
            uint i = 0;
            foreach (object item in list)
            {
                if (i == index) return item;
                i++;
            }
            return null;
        }
    }
}
