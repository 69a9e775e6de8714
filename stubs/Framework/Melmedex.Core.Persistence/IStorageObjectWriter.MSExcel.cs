// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.Persistence
{
    public partial interface IStorageObjectWriter
    {
        /// <summary>The saved objects inside this one, to be written to.</summary>
        new IEnumerable<IStorageObjectWriter> Objects { get; }

        string ReadString(string name);
    }
}
