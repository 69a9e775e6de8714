using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// String comparisons with embedded integer values sort using integer values.
    /// Known as "natural number" or "natural string" comparisons, where "file9.txt" comes before "file10.txt".
    /// </summary>
    /// <remarks>Due to the use of P/Invoke, this will only work with Microsoft Windows.</remarks>
    internal sealed class NaturalStringComparer : IComparer<string>
    {
        /// <summary>
        /// Order comes from the Windows shell logical comparison, so digit runs compare by numeric
        /// value.
        /// </summary>
        public int Compare(string x, string y)
        {
            return SafeNativeMethods.StrCmpLogicalW(x, y);
        }
    }
}
