// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.DataModel
{
    public partial class DataReferenceSet : List<DataReference>
    {
        public DataReferenceSet() { }
        public DataReferenceSet(IEnumerable<DataReference> references) : base(references) { }
    }
}
