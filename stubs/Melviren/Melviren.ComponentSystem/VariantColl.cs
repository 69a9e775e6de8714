// Stand-in of the host's Melviren.ComponentSystem interop list (not in the code base); written from its callers (part 022).
using System.Collections;
using System.Collections.Generic;

namespace Melviren.ComponentSystem
{
    /// <summary>A list of values of any kind.</summary>
    [System.Serializable]
    public partial class VariantColl : IListCpp
    {
        private readonly List<object> _items = new List<object>();

        public int Count { get { return _items.Count; } }
        public object this[int p_idx] { get { return _items[p_idx]; } }
        public int Add(object p_item) { _items.Add(p_item); return _items.Count - 1; }
        public void Clear() { _items.Clear(); }
        public bool Contains(object p_item) { return _items.Contains(p_item); }
        public int IndexOf(object p_item) { return _items.IndexOf(p_item); }
        public void Insert(int p_idx, object p_item) { _items.Insert(p_idx, p_item); }
        public void Remove(object p_item) { _items.Remove(p_item); }
        public void RemoveAt(int p_idx) { _items.RemoveAt(p_idx); }
        public IEnumeratorCpp GetEnumerator() { return new Enumerator(_items.GetEnumerator()); }

        private class Enumerator : IEnumeratorCpp
        {
            private IEnumerator _inner;
            public Enumerator(IEnumerator inner) { _inner = inner; }
            public object Current { get { return _inner.Current; } }
            public bool MoveNext() { return _inner.MoveNext(); }
            public void Reset() { _inner.Reset(); }
            public void Dispose() { }
        }
    }
}
