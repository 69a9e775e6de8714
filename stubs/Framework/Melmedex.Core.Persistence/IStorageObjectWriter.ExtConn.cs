// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Utilities;

namespace Melmedex.Core.Persistence
{
    public partial interface IStorageObjectWriter
    {
        string Name { get; }
        string SubName { get; }
        IEnumerable<IStorageObjectWriter> Objects { get; }
        string ReadString(string key);
        MethodResult<string> TryReadString(string key);
        void WriteString(string key, string value);
    }
}
