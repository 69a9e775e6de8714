// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Persistence;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObjectContainer
    {
        /// <summary>A container whose type is set when the project binds it.</summary>
        public DataObjectContainer() { }

        /// <summary>Keeps a data object made for this container; one that already joined it stays as it is.</summary>
        public void AddDataObject(DataObject data)
        {
            if (!GetAllDataObjects().Contains(data)) data.Join(this, null);
        }

        public void AddDataObject(DataObject data, string name) { data.Join(this, name); }

        public DataObjectList<DataObject> GetDataObjectsByType(string entityType) { return new DataObjectList<DataObject>(GetAllDataObjects().Where(o => o.EntityType == entityType)); }

        public void DeleteAllDataObjects()
        {
            foreach (DataObject data in GetAllDataObjects()) Remove(data);
            RaiseAllEntitiesDeleted();
        }

        /// <summary>Called when the project is saved; the stand-in keeps its data in memory.</summary>
        public virtual void Save(IStorageObjectWriter projectStorage, PersistenceContext context) { }
    }
}
