// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Core.Persistence.Migration
{
    /// <summary>Adds the stored form of a new data object to a stored container: a "DataObject" child whose sub-name is
    /// its type, with its name and persistent id.</summary>
    public class NewDataObjectSubStorageCreator
    {
        public void Create(IStorageObjectWriter container, XmlStorageVisitorContext context, string type, string name,
            DataObjectContainer.ObjectNumberingStyles numbering, out PersistentDataId dataId)
        {
            if (numbering == DataObjectContainer.ObjectNumberingStyles.ClassName)
            {
                int count = container.Objects.Count(o => o.Name == "DataObject" && o.SubName == type);
                name = type.Split(':').Last() + (count + 1);
            }
            IStorageObjectWriter data = container.CreateSubObject("DataObject", type);
            dataId = new PersistentDataId(Guid.NewGuid().ToString());
            data.WriteString("name", name);
            data.WriteString("persistent-id", dataId.Id);
        }
    }

    public partial class MigrationManager
    {
        /// <summary>Adds new data objects to stored containers.</summary>
        public NewDataObjectSubStorageCreator NewDataObjectSubStorageCreator { get; } = new NewDataObjectSubStorageCreator();
    }
}
