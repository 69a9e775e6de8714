// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities.Collections;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        /// <summary>The container object, fetched under an add-in's key object.</summary>
        public IDataContainer GetContainerObject(DataContainerReference container, object key) { return FindContainer(container); }

        /// <summary>True where the object has a property of that name.</summary>
        public bool HasProperty(DataReference reference, string property)
        {
            DataObject data = GetDataObject(reference);
            DynamicDataObject dynamic = data as DynamicDataObject;
            return dynamic != null ? dynamic.HasDynamicProperty(property) : new TypeSpec(data.GetType(), data.EntityType).HasMember(property);
        }
    
        public DataContainerReference AddContainer(IDataContainer container, string name, object key) { return AddContainer(container, name, "add-in key"); }

        /// <summary>A container of the session, not saved with the project: its reference is the id (the project's containers are numbered apart).</summary>
        public DataContainerReference AddSessionContainer(string id, IDataContainer container, string name, object key)
        {
            lock (containers)
            {
                DataContainerReference reference = new DataContainerReference(id, name);
                container.ContainerReference = reference;
                containers.Add(new KeyValuePair<DataContainerReference, IDataContainer>(reference, container));
                return reference;
            }
        }
    }
}
