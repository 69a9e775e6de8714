// Stand-in of the host's Melviren.TabularData.Data.Implementation type (not in the code base), written from its
// callers: a snapshot of one sheet of some tabular data, with the distinct values of its primary column.
using System.Collections.Generic;
using System.Linq;

namespace Melviren.TabularData.Data.Implementation
{
    public partial class FilterDataSnapTabularData : TabularData
    {
        public readonly List<string> UniqueValues = new List<string>();

        public int UniqueValueCount
        {
            get { return UniqueValues.Count; }
        }

        internal Sheet Snapshot
        {
            get { return _sheets.FirstOrDefault(); }
        }
    }
}
