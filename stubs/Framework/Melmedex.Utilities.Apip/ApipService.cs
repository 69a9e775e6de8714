// Stand-in of the host framework (see README): the usage-data service. This host sends no usage data: nobody has
// agreed to it, so it asks for none; values added anyway are only kept.
using System.Collections.Generic;

namespace Melmedex.Utilities.Apip
{
    public class ApipService : IApipService
    {
        private readonly Dictionary<string, object> _data = new Dictionary<string, object>();

        public bool ShouldCollectData { get { return false; } }

        public void AddData(string key, object value) { _data[key] = value; }
    }
}
