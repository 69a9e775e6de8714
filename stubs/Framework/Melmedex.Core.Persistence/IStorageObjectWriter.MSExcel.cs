// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.Persistence
{
    public partial interface IStorageObjectWriter
    {
        /// <summary>The element name of the saved object ("Container", "Object", ...).</summary>
        string Name { get; }

        /// <summary>The saved objects inside this one.</summary>
        IEnumerable<IStorageObjectWriter> Objects { get; }

        string ReadString(string name);
    }
}
