// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Utilities.Collections
{
    /// <summary>A dictionary that enumerates its entries in the order they were added.</summary>
    public class OrderedDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        private readonly Dictionary<TKey, TValue> _values = new Dictionary<TKey, TValue>();
        private readonly List<TKey> _keys = new List<TKey>();

        public OrderedDictionary() { }

        public OrderedDictionary(int capacity)
        {
            _values = new Dictionary<TKey, TValue>(capacity);
            _keys = new List<TKey>(capacity);
        }

        /// <summary>The value of the entry at a position in the order of addition.</summary>
        public TValue this[int index]
        {
            get { return _values[_keys[index]]; }
        }

        public TValue this[TKey key]
        {
            get { return _values[key]; }
            set { if (!_values.ContainsKey(key)) _keys.Add(key); _values[key] = value; }
        }

        public ICollection<TKey> Keys => _keys.AsReadOnly();
        public ICollection<TValue> Values => _keys.Select(k => _values[k]).ToList();
        public int Count => _keys.Count;
        public bool IsReadOnly => false;
        public void Add(TKey key, TValue value) { _values.Add(key, value); _keys.Add(key); }
        public void Add(KeyValuePair<TKey, TValue> item) => Add(item.Key, item.Value);
        public void Clear() { _values.Clear(); _keys.Clear(); }
        public bool Contains(KeyValuePair<TKey, TValue> item) => _values.ContainsKey(item.Key) && Equals(_values[item.Key], item.Value);
        public bool ContainsKey(TKey key) => _values.ContainsKey(key);
        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex) { foreach (var item in this) array[arrayIndex++] = item; }
        public bool Remove(TKey key) => _values.Remove(key) && _keys.Remove(key);
        public bool Remove(KeyValuePair<TKey, TValue> item) => Contains(item) && Remove(item.Key);
        public bool TryGetValue(TKey key, out TValue value) => _values.TryGetValue(key, out value);
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => _keys.Select(k => new KeyValuePair<TKey, TValue>(k, _values[k])).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
