// Stand-in of the host framework (see README): written from part 017's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel.DataObjects
{
    public delegate void EntitiesCreatedHandler(IDataContainer sender, IEnumerable<TypeNamePair> entities);

    public delegate void EntitiesDeletedHandler(IDataContainer sender, IEnumerable<TypeNamePair> entities, Dictionary<TypeNamePair, Dictionary<string, object>> states);

    public delegate void EntityModifiedHandler(IDataContainer sender, TypeNamePair id, string[] propertyNames, string[] memberPaths,
        Dictionary<string, SpecUsage> propChangeUsages, Dictionary<string, SpecUsage> memberPathChangeUsages, bool isUnderlyingDataModified);

    public delegate void AllEntitiesDeletedHandler(IDataContainer sender);

    public partial class DataObjectContainer
    {
        private readonly List<TypeSpec> addedTypeSpecs = new List<TypeSpec>();

        /// <summary>Registers the type of objects the container also holds, beside those of its own add-in.</summary>
        public void AddTypeSpec(TypeSpec spec) { addedTypeSpecs.Add(spec); }

        /// <summary>The types registered with AddTypeSpec.</summary>
        public IEnumerable<TypeSpec> AddedTypeSpecs { get { return addedTypeSpecs; } }

        /// <summary>How a new object of the container is named: after its class, or as the caller names it.</summary>
        public enum ObjectNumberingStyles
        {
            ClassName,
            Explicit
        }

        /// <summary>A container of the configuration's type.</summary>
        public DataObjectContainer(DataObjectContainerConfiguration config) : this(config.TypeString) { }

        /// <summary>Whether the container's data takes part in the project's design points.</summary>
        public bool IsParametric { get; set; }

        /// <summary>Every object of the container was deleted at once.</summary>
        public event AllEntitiesDeletedHandler AllEntitiesDeleted;

        private void RaiseAllEntitiesDeleted()
        {
            AllEntitiesDeletedHandler handler = AllEntitiesDeleted;
            if (handler != null) handler(this);
        }

        public object GetProperty(TypeNamePair id, string property)
        {
            return Bind<DataObject>(id).GetProperty(property);
        }

        /// <summary>The properties of an object of the container, by its type and name.</summary>
        public Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> GetProperties(TypeNamePair id)
        {
            return Bind<DataObject>(id).GetProperties();
        }

        /// <summary>Whether the container holds an object of that type and name.</summary>
        public bool HasDataEntity(TypeNamePair id)
        {
            return GetAllDataObjects().Any(o => o.EntityType == id.Type && o.Name == id.Name);
        }

        /// <summary>The object of the container with the type and name given.</summary>
        public T Bind<T>(TypeNamePair id) where T : DataObject
        {
            return (T)GetAllDataObjects().First(o => o.EntityType == id.Type && o.Name == id.Name);
        }

        /// <summary>The read lock of the container, taken for a command's context.</summary>
        public IDisposable LockForReads(IProtectedContext context) { return LockForReads(); }

        /// <summary>An object joined the container.</summary>
        public event EntitiesCreatedHandler EntitiesCreated;

        /// <summary>An object left the container.</summary>
        public event EntitiesDeletedHandler EntitiesDeleted;

        /// <summary>A property of an object of the container was set through the project.</summary>
        public event EntityModifiedHandler EntityModified;

        private void RaiseEntitiesCreated(DataObject data, string name)
        {
            EntitiesCreatedHandler handler = EntitiesCreated;
            if (handler != null) handler(this, new[] { new TypeNamePair(data.EntityType, name) });
        }

        private void RaiseEntitiesDeleted(DataObject data)
        {
            EntitiesDeletedHandler handler = EntitiesDeleted;
            if (handler != null) handler(this, new[] { new TypeNamePair(data.EntityType, data.Name) }, new Dictionary<TypeNamePair, Dictionary<string, object>>());
        }

        internal void RaiseEntityModified(DataObject data, string property)
        {
            EntityModifiedHandler handler = EntityModified;
            if (handler != null)
                handler(this, new TypeNamePair(data.EntityType, data.Name), new[] { property }, new[] { property },
                    new Dictionary<string, SpecUsage>(), new Dictionary<string, SpecUsage>(), false);
        }
    }
}
