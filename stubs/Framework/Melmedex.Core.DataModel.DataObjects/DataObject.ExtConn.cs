// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel.DataObjects
{
    public abstract partial class DataObject
    {
        /// <summary>An object of the entity type that joins a container later (DataObjectContainer.AddDataObject).</summary>
        protected DataObject(string entityType) { EntityType = entityType; }

        /// <summary>Puts an object made without a container into one, under the name (else its entity type).</summary>
        /// <summary>The entity type of an object whose type is defined at run time.</summary>
        protected void SetEntityType(string entityType) { EntityType = entityType; }

        /// <summary>The name the object takes when it joins a container without one.</summary>
        protected string NameOnJoin { get; set; }

        internal void Join(DataObjectContainer container, string name)
        {
            BaseName = name ?? NameOnJoin;
            this.container = container;
            Name = container.Add(this);
        }
    }
}
