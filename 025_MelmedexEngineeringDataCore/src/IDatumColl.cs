// Missing from the first commit: written from its callers.
using System.Collections.Generic;
using Melviren.ComponentSystem;

namespace Melmedex.EngineeringData.Core
{
    public partial interface IDatumColl : ICollectionCpp, IEnumerable<IDatum>
    {
        IDatum AddNew();
        /// <summary>
        /// Get and RemoveAt take int indexes. Because IEnumerable&lt;IDatum&gt; is in the base
        /// list, callers can foreach over the data directly.
        /// </summary>
        IDatum Get(int index);
        void Add(IDatum item);
        void Remove(IDatum item);
        void RemoveAt(int index);
        void RemoveAll();
        bool Contains(IDatum item);
        bool EqualsTo(IDatumColl DatumCollObj);
    }
}
