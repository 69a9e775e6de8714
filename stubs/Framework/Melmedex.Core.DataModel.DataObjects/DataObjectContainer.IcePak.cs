// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObjectContainer
    {

        /// <summary>The object of that name, or null.</summary>
        public T GetDataObject<T>(string name) where T : DataObject
        {
            return GetAllDataObjects().OfType<T>().FirstOrDefault(o => o.Name == name);
        }

        public bool HasDataObject<T>(string name) where T : DataObject
        {
            return GetAllDataObjects().OfType<T>().Any(o => o.Name == name);
        }

        /// <summary>Removes the objects of an entity type (or class name).</summary>
        public void DeleteDataObjectsByType(string type)
        {
            foreach (DataObject data in GetAllDataObjects().Where(o => o.EntityType == type || o.GetType().Name == type).ToList())
                Remove(data);
        }
    }
}
