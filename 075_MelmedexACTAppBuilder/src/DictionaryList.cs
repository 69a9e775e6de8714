using System.Collections.Generic;

namespace Melmedex.ACT.AppBuilder
{
    /// <summary>
    /// A dictionary whose keys each hold a list of values: adding under a key that is already there
    /// appends to its list.
    /// </summary>
    public class DictionaryList<TKey, TValue> : Dictionary<TKey, List<TValue>>
    {
        public void Add(TKey key, TValue value)
        {
            List<TValue> values;
            if (!TryGetValue(key, out values))
            {
                values = new List<TValue>();
                Add(key, values);
            }
            values.Add(value);
        }
    }
}
