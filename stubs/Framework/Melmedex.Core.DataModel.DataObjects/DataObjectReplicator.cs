// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.DataModel.DataObjects
{
    /// <summary>Copies a container's data objects into another container.</summary>
    public abstract partial class DataObjectReplicator
    {
        protected DataObjectReplicator(DataObjectContainer source, DataObjectContainer target, Project project)
        {
            Source = source;
            Target = target;
            Project = project;
        }

        public DataObjectContainer Source { get; private set; }
        public DataObjectContainer Target { get; private set; }
        public Project Project { get; private set; }

        /// <summary>Copies every object under both containers' locks; references into mapped containers point at the copies' containers.</summary>
        public void LockAndReplicateAll(IProtectedContext context, IDictionary<DataContainerReference, DataContainerReference> containerMap)
        {
            using (Source.LockForReads())
            using (Target.LockForReads())
            {
                foreach (DataObject data in Source.GetAllDataObjects().ToList())
                    Replicate(data, containerMap);
            }
        }

        protected abstract DataObject Replicate(DataObject data, IDictionary<DataContainerReference, DataContainerReference> containerMap);
    }

    /// <summary>Copies each object field by field.</summary>
    public partial class StandardDataObjectReplicator : DataObjectReplicator
    {
        public StandardDataObjectReplicator(DataObjectContainer source, DataObjectContainer target, Project project) : base(source, target, project) { }

        protected override DataObject Replicate(DataObject data, IDictionary<DataContainerReference, DataContainerReference> containerMap)
        {
            DataObject copy = (DataObject)FormatterServices.GetUninitializedObject(data.GetType());
            for (System.Type type = data.GetType(); type != null; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(data);
                    DataReference reference = value as DataReference;
                    DataContainerReference mapped;
                    if (reference != null && containerMap != null && reference.Container != null && containerMap.TryGetValue(reference.Container, out mapped))
                        value = new DataReference(mapped, reference.Name, reference.Type, reference.BaseName);
                    field.SetValue(copy, value);
                }
            }
            typeof(DataObject).GetField("<Container>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(copy, Target);
            typeof(DataObject).GetField("<Name>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(copy, Target.Add(copy));
            return copy;
        }
    }
}
