// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Framework;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    /// <summary>
    /// The in-memory project: containers by reference, the data objects in them, and their [Spec]
    /// members read and written by name.
    /// </summary>
    public partial class Project : IReadDataModel
    {
        private readonly List<KeyValuePair<DataContainerReference, IDataContainer>> containers = new List<KeyValuePair<DataContainerReference, IDataContainer>>();
        private readonly Dictionary<string, DataContainerReference> staticContainers = new Dictionary<string, DataContainerReference>();
        private readonly HashSet<DataContainerReference> modified = new HashSet<DataContainerReference>();
        private readonly HashSet<DataContainerReference> significant = new HashSet<DataContainerReference>();
        private int nextId;

        public Project()
        {
            FileManager = new FileManager(this);
        }

        /// <summary>The project's files and directories.</summary>
        public FileManager FileManager { get; private set; }

        public DataContainerReference AddContainer(IDataContainer container, string name, string reason)
        {
            lock (containers)
            {
                // A name made from another container's unique name (it holds its '#') is unique already: kept as given.
                string unique = name != null && name.Contains("#") && !containers.Any(p => p.Key.Name == name) ? name : (name ?? container.Type) + "#" + (++nextId);
                DataContainerReference reference = new DataContainerReference(unique, name);
                container.ContainerReference = reference;
                containers.Add(new KeyValuePair<DataContainerReference, IDataContainer>(reference, container));
                // Outputs the container signals itself are the project's too (the cells downstream see them).
                DataObjectContainer objects = container as DataObjectContainer;
                if (objects != null) objects.OutputsGenerated += (sender, e) => RecordOutputsGenerated(reference);
                return reference;
            }
        }

        public void RemoveContainer(DataContainerReference reference)
        {
            DataObjectContainer objects = FindContainer(reference) as DataObjectContainer;
            lock (containers) containers.RemoveAll(p => p.Key.Equals(reference));
            if (objects != null) objects.ShutdownContainer();
        }

        public void Clear()
        {
            List<DataObjectContainer> closed;
            lock (containers)
            {
                closed = containers.Select(p => p.Value).OfType<DataObjectContainer>().ToList();
                containers.Clear();
                staticContainers.Clear();
                modified.Clear();
                significant.Clear();
            }
            // The project's containers shut down with it, as a removed one does (017's end their objects' subscriptions).
            // The objects of an opened project are made without their constructors here: one that fails to shut down
            // is left as it is.
            foreach (DataObjectContainer objects in closed)
            {
                try { objects.ShutdownContainer(); }
                catch (Exception e) { System.Diagnostics.Trace.WriteLine("Shutting down " + objects.ContainerReference + ": " + e.Message); }
            }
        }

        /// <summary>The container an add-in keeps under a fixed id; the first request creates it.</summary>
        public DataContainerReference GetStaticContainer(string id)
        {
            lock (containers)
            {
                DataContainerReference reference;
                if (!staticContainers.TryGetValue(id, out reference))
                {
                    DataObjectContainer container = new DataObjectContainer(id);
                    staticContainers[id] = reference = AddContainer(container, id, "static");
                    // The schematic lists the session's system templates and cell templates.
                    if (id == CreateSchematicCommand.StaticID)
                    {
                        foreach (string template in Session.Current.TemplateRepository.SystemTemplates.Keys) new TemplateEntity(template, container);
                        foreach (var template in Session.Current.TemplateRepository.ComponentTemplates.Values) ComponentTemplateEntity.For(container, template);
                    }
                    OnStaticContainerCreated(id, reference);
                }
                return reference;
            }
        }

        /// <summary>Marks the container's data changed, for the cells downstream of it.</summary>
        public void SignalModified(DataContainerReference container)
        {
            lock (containers) modified.Add(container);
            KeepCellState(container, Melmedex.ProjectSchematic.State.UpToDate, Melmedex.ProjectSchematic.State.Unknown);
        }

        /// <summary>Marks the container's data as taken up again.</summary>
        public void SignalRefreshed(DataContainerReference container)
        {
            lock (containers) modified.Remove(container);
            RecordRefreshed(container);
            DataObjectContainer objects = FindContainer(container) as DataObjectContainer;
            if (objects != null) objects.SignalRefreshed();
        }

        public bool IsModified(DataContainerReference container)
        {
            lock (containers) return modified.Contains(container);
        }

        /// <summary>Marks the container as holding data the user made, which a save keeps.</summary>
        public void SetContainsSignificantData(DataContainerReference container)
        {
            lock (containers) significant.Add(container);
        }

        internal IDataContainer FindContainer(DataContainerReference reference)
        {
            lock (containers) return containers.Where(p => p.Key.Equals(reference)).Select(p => p.Value).FirstOrDefault();
        }

        private IDataContainer Existing(DataContainerReference reference)
        {
            IDataContainer container = reference == null ? null : FindContainer(reference);
            if (container == null) throw new KeyNotFoundException("The project has no container " + reference + ".");
            return container;
        }

        public IDataContainer GetContainerObject(DataContainerReference container, string reason) { return FindContainer(container); }

        public string GetContainerType(DataContainerReference container) { return Existing(container).Type; }

        public IEnumerable<DataContainerReference> GetContainers()
        {
            lock (containers) return containers.Select(p => p.Key).ToList();
        }

        public ProjectSystemDataContainerCollection GetContainersByType(string type)
        {
            lock (containers) return new ProjectSystemDataContainerCollection(containers.Where(p => p.Value.Type == type).Select(p => p.Key).ToList());
        }

        private IEnumerable<DataObject> Objects(DataContainerReference container)
        {
            DataObjectContainer objects = Existing(container) as DataObjectContainer;
            return objects == null ? Enumerable.Empty<DataObject>() : objects.GetAllDataObjects();
        }

        public IList<DataReference> GetAllDataReferences(DataContainerReference container)
        {
            return Objects(container).Select(o => o.GetDataReference()).ToList();
        }

        public DataReferenceSet GetDataReferencesByType(DataContainerReference container, string type)
        {
            // Objects of the type itself come before those of types derived from it.
            return new DataReferenceSet(Objects(container).Where(o => IsOfEntityType(o, type)).OrderBy(o => o.EntityType == type ? 0 : 1).Select(o => o.GetDataReference()));
        }

        /// <summary>The data object a reference points at.</summary>
        public DataObject GetDataObject(DataReference reference)
        {
            if (reference == null) throw new ArgumentNullException("reference");
            DataObject found = Objects(reference.Container).FirstOrDefault(o => o.Name == reference.Name && (reference.Type == null || o.EntityType == reference.Type));
            if (found == null) throw new DataEntityNotFoundException("The project has no data object " + reference + ".");
            return found;
        }

        public bool Implements<T>(DataReference reference) where T : class { return GetDataObject(reference).Bind<T>() != null; }

        public T Bind<T>(DataReference reference) where T : class
        {
            T bound = GetDataObject(reference).Bind<T>();
            if (bound == null) throw new InvalidCastException(reference + " does not implement " + typeof(T).Name + ".");
            return bound;
        }

        public TypeSpec GetTypeSpec(DataReference reference)
        {
            DataObject data = GetDataObject(reference);
            return new TypeSpec(data.GetType(), data.EntityType);
        }

        private static MemberInfo SpecMember(DataObject data, string property)
        {
            MemberInfo member = TypeSpec.GetSpecMembers(data.GetType()).FirstOrDefault(m => m.Name == property)
                ?? data.GetType().GetMember(property, BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(m => m is FieldInfo || m is PropertyInfo);
            if (member == null) throw new MissingMemberException(data.EntityType, property);
            return member;
        }

        /// <summary>Reads the [Spec] member of that name.</summary>
        public object GetProperty(DataReference reference, string property)
        {
            return GetDataObject(reference).GetProperty(property);
        }

        /// <summary>Writes the [Spec] member of that name (a batch of one change, see SetProperties).</summary>
        public void SetProperty(DataReference reference, string property, object value)
        {
            SetProperties(reference, (IDictionary<string, object>)new Dictionary<string, object> { { property, value } });
        }

        /// <summary>Writes one member of the object; gives the value written.</summary>
        private object WriteProperty(DataReference reference, DataObject data, string property, object value)
        {
            DynamicDataObject dynamic = data as DynamicDataObject;
            if (dynamic != null && dynamic.HasDynamicProperty(property)) { dynamic.SetDynamicProperty(property, value); dynamic.SignalPropertiesModified(property); return value; }
            if (data.DoPropertyChange(property, value))
            {
                // True: the object took the value (017's evaluation object hands it to its engine object, or takes it as
                // it is) and reads it back from its [Spec] field, which the project writes.
                FieldInfo accepted = TypeSpec.GetSpecMembers(data.GetType()).FirstOrDefault(m => m.Name == property) as FieldInfo;
                if (accepted != null) accepted.SetValue(data, value = SpecValue(value, accepted.FieldType));
            }
            else
            {
                MemberInfo member = SpecMember(data, property);
                value = SpecValue(value, member is FieldInfo ? ((FieldInfo)member).FieldType : ((PropertyInfo)member).PropertyType);
                if (member is FieldInfo) ((FieldInfo)member).SetValue(data, value);
                else ((PropertyInfo)member).SetValue(data, value, null);
            }
            // Taken either way, the change reaches the entity's and its container's observers (017's optimization
            // rechecks its goals on a criterion's ObjectiveType, which the criterion's DoPropertyChange takes).
            DataReference.RaiseEntityModified(reference, property);
            if (data.Container != null) data.Container.RaiseEntityModified(data, property);
            return value;
        }
    }
}
