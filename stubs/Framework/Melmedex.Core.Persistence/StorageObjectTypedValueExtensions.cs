// Stand-in of the host framework (see README): the typed values and sub-objects of a stored object, written from
// part 017's calls. Numbers and booleans are kept as invariant strings.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Melmedex.Utilities;

namespace Melmedex.Core.Persistence
{
    public static class StorageObjectTypedValueExtensions
    {
        extension(IStorageObjectWriter storage)
        {
            /// <summary>The object's named values (objects of a project file only).</summary>
            public IEnumerable<StorageValue> Values
            {
                get
                {
                    var xml = storage as Melmedex.Core.Persistence.Migration.XmlStorageObject;
                    if (xml == null) throw new NotSupportedException(storage.GetType().Name + " cannot list its values.");
                    return xml.Values;
                }
            }
        }

        private static MethodResult<T> TryRead<T>(IStorageObjectReader storage, string key, Func<string, T> parse)
        {
            MethodResult<string> text = storage.TryReadString(key);
            return text.Success && text.ResultObject != null ? new MethodResult<T>(true, parse(text.ResultObject)) : new MethodResult<T>(false, default(T));
        }

        public static MethodResult<int> TryReadInt32(this IStorageObjectReader storage, string key) { return TryRead(storage, key, s => int.Parse(s, CultureInfo.InvariantCulture)); }
        public static MethodResult<double> TryReadDouble(this IStorageObjectReader storage, string key) { return TryRead(storage, key, s => double.Parse(s, CultureInfo.InvariantCulture)); }
        public static MethodResult<bool> TryReadBoolean(this IStorageObjectReader storage, string key) { return TryRead(storage, key, bool.Parse); }
        public static bool ReadBoolean(this IStorageObjectReader storage, string key) { return bool.Parse(storage.ReadString(key)); }

        public static void WriteInt32(this IStorageObjectWriter storage, string key, int value) { storage.WriteString(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void WriteDouble(this IStorageObjectWriter storage, string key, double value) { storage.WriteString(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void WriteBoolean(this IStorageObjectWriter storage, string key, bool value) { storage.WriteString(key, value.ToString()); }

        /// <summary>The stored object of that name inside this one.</summary>
        public static MethodResult<IStorageObjectReader> TryReadSubObject(this IStorageObjectReader storage, string name)
        {
            IStorageObjectReader child = storage.Objects.FirstOrDefault(o => o.Name == name);
            return new MethodResult<IStorageObjectReader>(child != null, child);
        }

        /// <summary>The stored object of that name and sub-name inside this one, to be written to.</summary>
        public static MethodResult<IStorageObjectWriter> TryReadSubObject(this IStorageObjectWriter storage, string name, string subName)
        {
            IStorageObjectWriter child = storage.Objects.FirstOrDefault(o => o.Name == name && o.SubName == subName);
            return new MethodResult<IStorageObjectWriter>(child != null, child);
        }

        public static MethodResult<IStorageObjectWriter> TryReadSubObjectForWrites(this IStorageObjectWriter storage, string name)
        {
            IStorageObjectWriter child = storage.Objects.FirstOrDefault(o => o.Name == name);
            return new MethodResult<IStorageObjectWriter>(child != null, child);
        }
    }
}
