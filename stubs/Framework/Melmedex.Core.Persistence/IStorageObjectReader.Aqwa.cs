// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Utilities;

namespace Melmedex.Core.Persistence
{
    /// <summary>A stored object of a project file: its name, subname, values and child objects.</summary>
    public partial interface IStorageObjectReader
    {
        string Name { get; }
        string SubName { get; }
        IEnumerable<IStorageObjectReader> Objects { get; }
        MethodResult<string> TryReadString(string key);
    }
}
