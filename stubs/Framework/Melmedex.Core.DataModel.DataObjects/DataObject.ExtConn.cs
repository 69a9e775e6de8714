// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel.DataObjects
{
    public abstract partial class DataObject
    {
        /// <summary>An object of the entity type that joins a container later (DataObjectContainer.AddDataObject).</summary>
        protected DataObject(string entityType) { EntityType = entityType; }

        /// <summary>Puts an object made without a container into one, under the name (else its entity type).</summary>
        /// <summary>A copy of the object (its members copied as they are) in another container, under the same name.</summary>
        internal virtual DataObject CopyInto(DataObjectContainer container)
        {
            DataObject copy = (DataObject)MemberwiseClone();
            copy.Join(container, BaseName);
            return copy;
        }

        internal void Join(DataObjectContainer container, string name)
        {
            BaseName = name;
            Container = container;
            Name = container.Add(this);
        }
    }
}
