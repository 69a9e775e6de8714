// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Utilities;

namespace Melmedex.Core.Persistence
{
    /// <summary>What a migration handler reads and removes on a stored object, through its named string values.</summary>
    public static partial class StorageObjectWriterMeshingExtensions
    {
        extension(IStorageObjectWriter storage)
        {
            /// <summary>The version the object was saved with (its "version" value); null where it says none.</summary>
            public Version Version
            {
                get
                {
                    MethodResult<string> value = storage.TryReadString("version");
                    return value.Success && !string.IsNullOrEmpty(value.ResultObject) ? new Version(value.ResultObject) : null;
                }
            }
        }

        /// <summary>The named value read as a boolean; no success where it is missing or not a boolean.</summary>
        public static MethodResult<bool> TryReadBoolean(this IStorageObjectWriter storage, string name)
        {
            MethodResult<string> value = storage.TryReadString(name);
            bool flag;
            return value.Success && bool.TryParse(value.ResultObject, out flag) ? new MethodResult<bool>(true, flag) : new MethodResult<bool>(false, false);
        }

        /// <summary>Removes the named value (a stored object without removal gets it emptied).</summary>
        public static void DeleteValue(this IStorageObjectWriter storage, string name)
        {
            var xml = storage as Melmedex.Core.Persistence.Migration.XmlStorageObject;
            if (xml != null)
                xml.RemoveValue(name);
            else
                storage.WriteString(name, null);
        }
    }
}
