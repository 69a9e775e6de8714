// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Persistence.Migration
{
    public static partial class StorageObjectWriterExtensions
    {
        /// <summary>Adds a child object of that name and sub-name to a stored object of an XML project file.</summary>
        public static IStorageObjectWriter CreateSubObject(this IStorageObjectWriter storage, string name, string subName)
        {
            var xml = storage as XmlStorageObject;
            if (xml == null) throw new NotSupportedException(storage.GetType().Name + " cannot hold new objects.");
            return xml.CreateSubObject(name, subName);
        }
    }
}
