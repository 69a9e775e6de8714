// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObjectContainer
    {
        public bool HasDataObject(DataReference reference)
        {
            return reference != null && GetAllDataObjects().Any(o => o.Name == reference.Name && o.EntityType == reference.Type);
        }

        public void DeleteDataObjectsByType<T>() where T : DataObject
        {
            foreach (T data in GetDataObjectsByType<T>().ToList()) DeleteDataObject(data);
        }
    }
}
