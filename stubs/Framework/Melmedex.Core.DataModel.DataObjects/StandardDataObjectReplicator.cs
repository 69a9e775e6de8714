// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.DataModel.DataObjects
{
    /// <summary>
    /// Makes the target container a copy of the source: its data objects are replaced by new ones of
    /// the same types, names and [Spec] values. References into the source container are pointed at
    /// the copies; references to containers in the map are pointed at the mapped containers.
    /// </summary>
    public partial class StandardDataObjectReplicator : DataObjectReplicator
    {
        private readonly DataObjectContainer source;
        private readonly DataObjectContainer target;
        private readonly Project project;
        private IDictionary<DataContainerReference, DataContainerReference> containerMap;

        public StandardDataObjectReplicator(DataObjectContainer source, DataObjectContainer target, Project project)
            : base(source, target, project)
        {
            this.source = source;
            this.target = target;
            this.project = project;
        }

        public override void LockAndReplicateAll(IFullContext context, IDictionary<DataContainerReference, DataContainerReference> containerMap)
        {
            using (context.ContainerReadLock(source.ContainerReference))
            using (context.ContainerWriteLock(target.ContainerReference))
            {
                target.DeleteDataObjects(target.GetAllDataObjects());
                this.containerMap = containerMap;
                // Each copy is made and filled through CreateDataObject and UpdateDataObject, which an add-in's replicator overrides.
                var copies = source.GetAllDataObjects().Select(o => new KeyValuePair<DataObject, DataObject>(o, o.GetType() == typeof(DynamicDataObject) ? ((DynamicDataObject)o).CopyInto(target) :
                    CreateDataObject(target, o.EntityType, o.BaseName, o))).Where(c => c.Value != null).ToList();
                foreach (var copy in copies)
                    UpdateDataObject(copy.Value, copy.Key);
            }
        }

        private object Map(object value, IDictionary<DataContainerReference, DataContainerReference> containerMap)
        {
            var reference = value as DataReference;
            if (reference != null)
                return Equals(reference.Container, source.ContainerReference)
                    ? new DataReference(target.ContainerReference, reference.Name, reference.Type, reference.BaseName) : reference;
            var container = value as DataContainerReference;
            DataContainerReference mapped;
            if (container != null)
                return containerMap != null && containerMap.TryGetValue(container, out mapped) ? mapped : container;
            var list = value as IList;
            if (list != null && value.GetType().IsGenericType && !value.GetType().IsArray)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Map(item, containerMap));
                return copy;
            }
            // A dictionary is the copy's own too, as the data model copies a value (an add-in's duplicate may clear it).
            var dictionary = value as IDictionary;
            if (dictionary != null && value.GetType().IsGenericType)
            {
                var copy = (IDictionary)Activator.CreateInstance(value.GetType());
                foreach (DictionaryEntry entry in dictionary) copy.Add(Map(entry.Key, containerMap), Map(entry.Value, containerMap));
                return copy;
            }
            return value;
        }
    }
}
