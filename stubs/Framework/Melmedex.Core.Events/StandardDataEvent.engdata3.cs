// Stand-in of the host framework (see README): written from the EngineeringData chart controller.
using System.Collections.Generic;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Events
{
    public partial class StandardDataEvent
    {
        /// <summary>The data objects the event is about (its "Entities" data).</summary>
        public DataReferenceSet GetDataEntities()
        {
            return GetData("Entities") as DataReferenceSet ?? new DataReferenceSet(GetData("Entities") as IEnumerable<DataReference> ?? new DataReference[0]);
        }
    }
}
