// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        public DataContainerReference AddContainer(IDataContainer container, string name, ContainerKey key)
        {
            return AddContainer(container, name, key.ToString());
        }

        /// <summary>The data object container the add-in holding the key added.</summary>
        public DataObjectContainer GetContainerObject(DataContainerReference container, ContainerKey key)
        {
            return GetContainerObject(container, key.ToString()) as DataObjectContainer;
        }

        /// <summary>The data object bound to the type, or null where it is not one.</summary>
        public T TryBind<T>(DataReference reference) where T : class
        {
            return reference != null && Implements<T>(reference) ? Bind<T>(reference) : null;
        }

        /// <summary>Writes several [Spec] members of the data object.</summary>
        public void SetProperties(DataReference reference, IDictionary<string, object> properties)
        {
            foreach (KeyValuePair<string, object> property in properties) SetProperty(reference, property.Key, property.Value);
        }
    }
}
