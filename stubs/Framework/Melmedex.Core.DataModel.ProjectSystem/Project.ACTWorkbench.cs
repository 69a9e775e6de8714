// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        /// <summary>The names of the object's properties: its [Spec] members and dynamic properties.</summary>
        public IEnumerable<string> GetPropertyNames(DataReference reference)
        {
            DataObject data = GetDataObject(reference);
            IEnumerable<string> names = Melmedex.Core.DataSpecs.TypeSpec.GetSpecMembers(data.GetType()).Select(m => m.Name);
            DynamicDataObject dynamic = data as DynamicDataObject;
            if (dynamic != null) names = names.Concat(dynamic.Spec.Members.Keys);
            return names.Distinct().ToList();
        }

        /// <summary>The object an identifier names (container name, entity type and name); null where there is none.</summary>
        public DataReference GetDataReference(DataIdentifier identifier)
        {
            foreach (DataContainerReference container in GetContainers().Where(c => identifier.ContainerName == null || c.Name == identifier.ContainerName))
            {
                DataObject found = Objects(container).FirstOrDefault(o => o.Name == identifier.Name && (identifier.Type == null || o.EntityType == identifier.Type));
                if (found != null) return found.GetDataReference();
            }
            return null;
        }
    }
}
