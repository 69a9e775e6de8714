/*
 * Copies an inclusive index range of a list into a new array.
 */
using System.Collections.Generic;

namespace LSDYNAReader
{
   public static class ArrayExtensions
    {
        public static T[] Slice<T>(this List<T> source, int start, int end)
        {
            int len = end - start + 1;

            // Return new array.
            T[] res = null;
            // If end is before start, len is zero or less and null is returned, not an empty
            // array; start 3 and end 5 copy three items.
            if (len > 0)
            {
                res = new T[len];
                for (int i = start; i <= end; i++)
                {
                    res[i - start] = source[i];
                }
            }
            return res;
        }
    }
}
