// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;

namespace Melmedex.Core.DataModel
{
    public partial class DataReferenceSet : List<DataReference>
    {
        public DataReferenceSet() { }
        public DataReferenceSet(IEnumerable<DataReference> references) : base(references) { }

        /// <summary>The first reference; throws where the set is empty.</summary>
        public DataReference First()
        {
            if (Count == 0) throw new InvalidOperationException("The set is empty.");
            return this[0];
        }
    }
}
