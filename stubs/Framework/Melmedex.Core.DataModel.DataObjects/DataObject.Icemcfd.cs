// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObject
    {
        /// <summary>A data object whose entity type is given, not read from its class.</summary>
        protected DataObject(string name, DataObjectContainer container, string entityType)
        {
            BaseName = name;
            this.container = container;
            EntityType = entityType;
            Name = container.Add(this);
        }

    }
}
