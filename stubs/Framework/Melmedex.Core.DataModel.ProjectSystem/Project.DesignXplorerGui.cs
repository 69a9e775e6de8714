// Stand-in of the host framework (see README): plain working replacement, written from its callers (018).
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        /// <summary>The object an identifier names; null where there is none.</summary>
        public DataReference TryGetDataReference(DataIdentifier identifier) { return GetDataReference(identifier); }
    }

    public static partial class DataContainerExtensions
    {
        /// <summary>Whether the container holds an entity of that type and name.</summary>
        public static bool HasDataEntity(this IDataContainer container, TypeNamePair entity)
        {
            DataObjectContainer objects = container as DataObjectContainer;
            return objects != null && objects.HasDataObject(entity);
        }
    }
}
