// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObjectContainer
    {
        public void DeleteDataObjectsByType(string entityType)
        {
            foreach (DataObject data in GetAllDataObjects().Where(o => o.EntityType == entityType).ToList())
                Remove(data);
        }
    }
}
