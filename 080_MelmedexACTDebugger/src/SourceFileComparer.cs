using System.Collections.Generic;

namespace Melmedex.ACT.Debugger
{
    /// <summary>
    /// Hashes the full path case-sensitively while Equals ignores case, so paths differing only in
    /// case can hash to different buckets.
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
            return obj.FilePath.GetHashCode();
        }
    }
}
