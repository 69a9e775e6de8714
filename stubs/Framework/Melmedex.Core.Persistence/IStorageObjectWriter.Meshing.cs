// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Utilities;

namespace Melmedex.Core.Persistence
{
    public partial interface IStorageObjectWriter
    {
        /// <summary>The version the object was saved with; null where it says none.</summary>
        Version Version { get; }
        MethodResult<bool> TryReadBoolean(string name);
        void DeleteValue(string name);
    }
}
