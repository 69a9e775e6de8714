/*
 * Orders breakpoints by line number only, so breakpoints in different files on the same line
 * compare as equal. The extra Equals and GetHashCode also match on the file.
 */
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.Common;

namespace Melmedex.ACT.Debugger
{
    /// <summary>
    /// Implementation of <see cref="IComparer{T}"/> for <see cref="IBreakpoint"/> objects.
    /// </summary>
    internal class BreakpointComparer : IComparer<IBreakpoint>
    {
        public int Compare(IBreakpoint x, IBreakpoint y)
        {
            return x.Line.CompareTo(y.Line);
        }

        public bool Equals(IBreakpoint x, IBreakpoint y)
        {
            return x.Line == y.Line && x.SourceFile.Equals(y.SourceFile);
        }

        public int GetHashCode(IBreakpoint obj)
        {
            return (obj.Line + ";" + obj.SourceFile.FilePath).GetHashCode();
        }
    }
}
