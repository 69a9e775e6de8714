// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities.Collections;

namespace Melmedex.Core.DataModel.DataObjects
{
    /// <summary>
    /// A data object of the project. Its entity type is the name in its class's [DataEntity]; its
    /// [Spec] members are the properties the project reads and writes.
    /// </summary>
    public abstract partial class DataObject
    {
        protected DataObject(string name, DataObjectContainer container) : this(name, container, false) { }

        protected DataObject(string name, DataObjectContainer container, bool isPrimary)
        {
            BaseName = name;
            this.container = container;
            DataEntityAttribute entity = (DataEntityAttribute)Attribute.GetCustomAttribute(GetType(), typeof(DataEntityAttribute));
            EntityType = entity != null && entity.Name != null ? entity.Name : GetType().Name;
            Name = container.Add(this);
            CreateEmptyCollections();
            ApplySpecDefaults();
        }

        public string Name { get; private set; }
        public string BaseName { get; private set; }
        public string EntityType { get; private set; }
        private DataObjectContainer container;

        /// <summary>The container the object is in; setting it moves the object into another one.</summary>
        public DataObjectContainer Container { get { return container; } set { SetContainerInternally(value); } }

        private DataReference reference;

        /// <summary>The object's reference: one instance while the object keeps its container and name, as the host hands
        /// out (017's observers compare the entity of a data event with the reference they hold by identity).</summary>
        public DataReference GetDataReference()
        {
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference held = Container.ContainerReference;
            if (reference == null || !Equals(reference.Container, held) || reference.Name != Name || reference.Type != EntityType || reference.BaseName != BaseName)
                reference = new DataReference(held, Name, EntityType, BaseName);
            return reference;
        }

        /// <summary>Adds the object's own data to what is saved with the project.</summary>
        public virtual void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context) { }

        /// <summary>Takes the object's own data back from what was saved with the project.</summary>
        public virtual void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context) { }

        /// <summary>The data pairs an opened object added when saved, until it takes them back (its container's Load).</summary>
        internal Dictionary<string, object> PersistedPairs;

        internal void TakeBackPersistedPairs(IProtectedContext context)
        {
            Dictionary<string, object> pairs = PersistedPairs;
            PersistedPairs = null;
            if (pairs != null) ProcessAugmentedPersistedData(new ReadOnlyDictionary<string, object>(pairs), context);
        }
    }
}
