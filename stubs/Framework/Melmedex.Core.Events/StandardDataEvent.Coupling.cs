// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Events
{
    public partial class StandardDataEvent
    {
        /// <summary>The entities the event is about (its "Entities" data).</summary>
        public IDataReferenceSet GetDataEntities()
        {
            return GetData("Entities") as IDataReferenceSet ?? new DataReferenceSet();
        }
    }
}
