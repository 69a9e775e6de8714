// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.DataSpecs
{
    public partial class DictionarySpec<TKey, TValue> : DataSpec
    {
        public DictionarySpec() : base(typeof(Dictionary<TKey, TValue>)) { }
    }
}
