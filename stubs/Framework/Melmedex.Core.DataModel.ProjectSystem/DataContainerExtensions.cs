// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public static partial class DataContainerExtensions
    {
        /// <summary>The data objects of that entity type in the container.</summary>
        public static IEnumerable<DataObject> GetDataEntitiesByType(this IDataContainer container, string entityType)
        {
            var objects = container as DataObjectContainer;
            return objects == null ? Enumerable.Empty<DataObject>() : objects.GetDataObjectsByType(entityType);
        }
    }
}
