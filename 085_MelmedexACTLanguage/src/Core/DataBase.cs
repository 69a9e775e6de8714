using System.Collections.Concurrent;

namespace Melmedex.ACT.Language.Core
{
    /// <summary>
    /// Named in-memory store of records, written by SetRecord and read by GetRecord.
    /// </summary>
    public class DataBase
    {
        private readonly ConcurrentDictionary<string, object> _records = new ConcurrentDictionary<string, object>();

        public string Name { get; private set; }

        public DataBase(string name)
        {
            Name = name;
        }

        public void SetRecord(string key, object value)
        {
            _records[key] = value;
        }

        /// <summary>
        /// Null when the key was never set.
        /// </summary>
        public object GetRecord(string key)
        {
            object value = null;
            _records.TryGetValue(key, out value);
            return value;
        }
    }
}
