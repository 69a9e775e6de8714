// Stand-in of the host framework: a set of data references.
using System.Collections.Generic;

namespace Melmedex.Core.DataModel
{
    public partial class DataReferenceSet : List<DataReference>
    {
        public DataReferenceSet() { }

        public DataReferenceSet(IEnumerable<DataReference> references) : base(references) { }
    }
}
