// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Melmedex.Utilities
{
    /// <summary>A read-only list handed back by queries.</summary>
    public class ListWrapper<T> : IReadOnlyList<T>
    {
        private readonly IList<T> items;

        public ListWrapper(IList<T> items) { this.items = items ?? new List<T>(); }

        public T this[int index] { get { return items[index]; } }
        public int Count { get { return items.Count; } }
        public IEnumerator<T> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public static implicit operator ListWrapper<T>(ReadOnlyCollection<T> collection) { return new ListWrapper<T>(collection); }
    }
}
