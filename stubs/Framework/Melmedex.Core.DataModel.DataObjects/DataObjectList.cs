// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Melmedex.Core.DataModel.DataObjects
{
    /// <summary>The data objects of a type in a container: a list its callers also take as a read-only collection.</summary>
    public partial class DataObjectList<T> : List<T>
    {
        public DataObjectList(IEnumerable<T> items) : base(items) { }

        /// <summary>The first object; there must be one.</summary>
        public T First() { return System.Linq.Enumerable.First(this); }

        public static implicit operator ReadOnlyCollection<T>(DataObjectList<T> list) { return list.AsReadOnly(); }

        public static implicit operator T[](DataObjectList<T> list) { return list.ToArray(); }
    }
}
