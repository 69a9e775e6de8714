// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Utilities;

namespace Melmedex.Core.Persistence
{
    /// <summary>Lists of strings and versions of stored objects. A project file's object (XmlStorageObject) keeps a list as
    /// child items; any other stored object keeps it as one string value, its items one a line.</summary>
    public static partial class StorageObjectExtensions
    {
        extension(IStorageObjectReader storage)
        {
            /// <summary>The version the object was saved with (its "version" value); null where it says none.</summary>
            public Version Version
            {
                get
                {
                    var xml = storage as XmlStorageObject;
                    if (xml != null) return xml.Version;
                    MethodResult<string> text = storage.TryReadString("version");
                    return text.Success && !string.IsNullOrEmpty(text.ResultObject) ? new Version(text.ResultObject) : null;
                }
            }
        }

        public static ReadOnlyCollection<string> ReadStringCollection(this IStorageObjectReader storage, string key)
        {
            var xml = storage as XmlStorageObject;
            if (xml != null) return xml.ReadStringCollection(key);
            return Split(storage.ReadString(key));
        }

        public static MethodResult<ReadOnlyCollection<string>> TryReadStringCollection(this IStorageObjectReader storage, string key)
        {
            var xml = storage as XmlStorageObject;
            if (xml != null) return xml.TryReadStringCollection(key);
            MethodResult<string> text = storage.TryReadString(key);
            return new MethodResult<ReadOnlyCollection<string>>(text.Success, text.Success ? Split(text.ResultObject) : null);
        }

        public static void WriteStringCollection(this IStorageObjectWriter storage, string key, IEnumerable<string> values)
        {
            var xml = storage as XmlStorageObject;
            if (xml != null) xml.WriteStringCollection(key, values);
            else storage.WriteString(key, string.Join("\n", values));
        }

        /// <summary>Renames the child objects of one name and subname to another (objects of a project file only).</summary>
        public static void RenameSubObject(this IStorageObjectWriter storage, string oldName, string oldSubName, string newName, string newSubName)
        {
            var xml = storage as XmlStorageObject;
            if (xml == null) throw new NotSupportedException("Only a project file's objects have child objects to rename.");
            xml.RenameSubObject(oldName, oldSubName, newName, newSubName);
        }

        private static ReadOnlyCollection<string> Split(string text)
        {
            return (text ?? string.Empty).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList().AsReadOnly();
        }
    }
}
