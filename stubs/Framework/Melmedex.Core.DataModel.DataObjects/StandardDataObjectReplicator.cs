// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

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
                var copies = source.GetAllDataObjects().Select(o => new KeyValuePair<DataObject, DataObject>(o, o.GetType() == typeof(DynamicDataObject) ? ((DynamicDataObject)o).CopyInto(target) :
                    (DataObject)Activator.CreateInstance(o.GetType(), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { o.BaseName, target }, null))).ToList();
                foreach (var copy in copies)
                {
                    foreach (MemberInfo member in TypeSpec.GetSpecMembers(copy.Key.GetType()))
                    {
                        var field = member as FieldInfo;
                        var property = member as PropertyInfo;
                        if (property != null && (!property.CanRead || !property.CanWrite)) continue;
                        object value = Map(field != null ? field.GetValue(copy.Key) : property.GetValue(copy.Key, null), containerMap);
                        if (field != null) field.SetValue(copy.Value, value);
                        else property.SetValue(copy.Value, value, null);
                    }
                }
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
            return value;
        }
    }
}
