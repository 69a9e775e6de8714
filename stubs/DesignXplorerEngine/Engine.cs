// Stand-in of the native design-exploration engine that 092 (DesignXplorer.Interop) wraps, which can't be had.
// MiniCom serves its classes by their class identifiers (the [Guid] of 092's wrappers) as COM objects of managed
// implementations. Only the classes and members the jobs reach are written; each does the work in the plainest way.
// The other members of an interface throw Unused().
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace Melmedex.Stubs.DesignXplorerEngine
{
    internal static class Engine
    {
        /// <summary>A member of an engine interface that no job reaches.</summary>
        internal static Exception Unused([CallerMemberName] string member = null, [CallerFilePath] string file = null, [CallerLineNumber] int line = 0) =>
            new NotImplementedException("Not in the design-exploration engine's stand-in: " + member + " (" + Path.GetFileName(file) + ":" + line + ")");

        /// <summary>A collection's item by its 0-based index (a number) or its ID (a text).</summary>
        internal static T Item<T>(System.Collections.Generic.IList<T> items, object idxOrId, Func<T, string> id)
        {
            if (idxOrId is string s) return System.Linq.Enumerable.FirstOrDefault(items, i => id(i) == s);
            return items[Convert.ToInt32(idxOrId)];
        }
    }
}
