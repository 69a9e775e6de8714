using System;
using System.Collections.Generic;

namespace Melmedex.ACT.Debugger
{
    /// <summary>
    /// Hashes the full path ignoring case, consistent with Equals, which also ignores case.
    /// </summary>
    public class SourceFileComparer : IEqualityComparer<SourceFile>
    {
        public bool Equals(SourceFile x, SourceFile y)
        {
            // Throws when x is null.
            return x.Equals(y);
        }

        public int GetHashCode(SourceFile obj)
        {
            return StringComparer.InvariantCultureIgnoreCase.GetHashCode(obj.FilePath);
        }
    }
}
