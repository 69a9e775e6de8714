// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        public DataContainerReference AddContainer(IDataContainer container, string name, ContainerKey key)
        {
            return AddContainer(container, name, key.ToString());
        }

        /// <summary>Writes the members, then lets the object handle the batch of changes, as the host does: once for the
        /// batch, with the new values, after they are written (017's DOE takes a new MethodName's method object, a DOEType
        /// change of the same batch first), while the container is held for writing (056's and 063's objects suspend
        /// that lock for the commands and queries they run from there).</summary>
        public void SetProperties(DataReference reference, IDictionary<string, object> values)
        {
            DataObject data = GetDataObject(reference);
            var written = new Dictionary<string, object>();
            using (data.Container == null ? null : data.Container.LockForWrites(null))
            {
                foreach (KeyValuePair<string, object> value in values)
                    written[value.Key] = WriteProperty(reference, data, value.Key, value.Value);
                data.HandleWrittenPropertyChanges(written);
            }
            // The host's data event of the change, to the observers of its session (017's cell refreshes its model on a
            // changed input parameter: a DOE whose bounds changed is to be updated).
            if (OwningSession != null)
                OwningSession.EventManager.PublishAndWait(new Melmedex.Core.Events.StandardDataEvent("EntityModified", "Data")
                    .SetData("Entity", data.GetDataReference()).SetData("Properties", new System.Collections.ObjectModel.ReadOnlyCollection<string>(written.Keys.ToList()))
                    .SetData("CommandContext", OwningSession.CommandManager.RootContext));
        }

        /// <summary>The session whose project this is.</summary>
        internal Melmedex.Core.Framework.Session OwningSession;

        /// <summary>The object's properties by name: its [Spec] members, or its dynamic properties.</summary>
        public Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> GetProperties(DataReference reference)
        {
            DataObject data = GetDataObject(reference);
            var values = new Dictionary<string, object>();
            DynamicDataObject dynamic = data as DynamicDataObject;
            if (dynamic != null)
                foreach (string name in dynamic.Spec.Members.Keys)
                    values[name] = dynamic.GetDynamicProperty(name);
            foreach (MemberInfo member in TypeSpec.GetSpecMembers(data.GetType()))
                values[member.Name] = GetProperty(reference, member.Name);
            // Every entity has its display text.
            if (!values.ContainsKey("DisplayText")) values["DisplayText"] = data.DisplayText;
            return new Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object>(values);
        }

        public bool HasContainer(DataContainerReference container)
        {
            return container != null && FindContainer(container) != null;
        }

        /// <summary>The id under which a saved project finds the object again: its container, name and type.</summary>
        public PersistentDataId GetPersistentId(DataReference reference)
        {
            return new PersistentDataId(reference.Container.Name + "|" + reference.Name + "|" + reference.Type);
        }

        public DataReference GetPersistedDataReference(PersistentDataId id)
        {
            string[] parts = id.Id.Split('|');
            DataContainerReference container = GetContainers().First(c => c.Name == parts[0]);
            return GetDataObject(new DataReference(container, parts[1], parts.Length > 2 ? parts[2] : null, null)).GetDataReference();
        }

        /// <summary>When the container's data last changed, in ticks; its creation until it changes.</summary>
        public long GetLastModificationTime(DataContainerReference container)
        {
            long time;
            lock (modificationTimes)
                return modificationTimes.TryGetValue(container, out time) ? time : 0;
        }

        private readonly Dictionary<DataContainerReference, long> modificationTimes = new Dictionary<DataContainerReference, long>();

        /// <summary>Outputs of some data types are new; the container's observers are told as for all outputs.</summary>
        public void SignalOutputsPartiallyGenerated(DataContainerReference container, IEnumerable<string> dataTypes)
        {
            SignalOutputsGenerated(container);
        }

        /// <summary>The directory name of the system that holds the container.</summary>
        public string GetUniqueSystemDirectoryName(DataContainerReference container)
        {
            return Melmedex.ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(Melmedex.Core.Framework.Session.Current.CommandManager.RootContext, container);
        }

        /// <summary>Raised when a static container is first asked for: its id and the new container.</summary>
        public event System.Action<string, DataObjectContainer> StaticContainerCreated;

        private void OnStaticContainerCreated(string id, DataContainerReference reference)
        {
            if (StaticContainerCreated != null)
                StaticContainerCreated(id, (DataObjectContainer)FindContainer(reference));
        }

        /// <summary>Tells the container's observers that it has new outputs.</summary>
        public void SignalOutputsGenerated(DataContainerReference container)
        {
            RecordOutputsGenerated(container);
            DataObjectContainer objects = FindContainer(container) as DataObjectContainer;
            if (objects != null) objects.SignalOutputsGenerated();
            if (!IsModified(container)) KeepCellState(container, Melmedex.ProjectSchematic.State.Unknown, Melmedex.ProjectSchematic.State.UpToDate);
        }
    }
}
