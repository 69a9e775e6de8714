// Stand-in of the host framework (see README): written from the EngineeringData chart controller.
using System.Collections.Generic;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Events
{
    public partial class StandardDataEvent
    {
        /// <summary>The data objects the event is about (its "Entities" data, or its one "Entity").</summary>
        public DataReferenceSet GetDataEntities()
        {
            DataReference entity = GetData("Entity") as DataReference;
            return GetData("Entities") as DataReferenceSet ?? new DataReferenceSet(GetData("Entities") as IEnumerable<DataReference> ?? (entity != null ? new[] { entity } : new DataReference[0]));
        }
    }
}
