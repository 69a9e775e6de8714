// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.Events
{
    /// <summary>An event of the framework with named data.</summary>
    public partial class StandardEvent
    {
        private readonly Dictionary<string, object> data = new Dictionary<string, object>();

        /// <summary>Who raised the event.</summary>
        public string Source { get; set; }

        public object GetData(string key)
        {
            object value;
            return data.TryGetValue(key, out value) ? value : null;
        }

        public StandardEvent SetData(string key, object value)
        {
            data[key] = value;
            return this;
        }
    }
}
