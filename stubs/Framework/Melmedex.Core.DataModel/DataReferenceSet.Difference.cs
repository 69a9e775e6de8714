// Stand-in of the host framework (see README): written from part 017's calls.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.DataModel
{
    public partial class DataReferenceSet
    {
        /// <summary>The references of this set that the other does not hold.</summary>
        public DataReferenceSet Difference(IEnumerable<DataReference> other)
        {
            return new DataReferenceSet(this.Except(other));
        }
    }
}
