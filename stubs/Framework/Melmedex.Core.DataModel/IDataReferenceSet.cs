// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.DataModel
{
    /// <summary>A read view of a set of data references.</summary>
    public partial interface IDataReferenceSet : IEnumerable<DataReference>
    {
    }
}
