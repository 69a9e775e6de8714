// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Reflection;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObjectContainer
    {
        private readonly List<Assembly> entityAssemblies = new List<Assembly>();

        /// <summary>The assemblies whose entity types the container holds besides the add-in's own.</summary>
        public IEnumerable<Assembly> EntityAssemblies { get { return entityAssemblies; } }

        public void AddEntityTypesFromAssembly(Assembly assembly)
        {
            if (!entityAssemblies.Contains(assembly)) entityAssemblies.Add(assembly);
        }

        public void DeleteDataObject(DataObject data) { Remove(data); }

        public void DeleteDataObjects(IEnumerable<DataObject> data)
        {
            foreach (DataObject item in new List<DataObject>(data)) Remove(item);
        }
    }
}
