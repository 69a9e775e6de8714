// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel.DataObjects
{
    /// <summary>A container of data objects; a data object joins the container it is constructed with.</summary>
    public partial class DataObjectContainer : IDataContainer
    {
        private readonly List<DataObject> objects = new List<DataObject>();

        /// <summary>Where each removed object stood: an object made again under its type and name takes its place (its identity).</summary>
        private readonly Dictionary<string, int> removedAt = new Dictionary<string, int>();

        public DataObjectContainer(string type) { Type = type; }

        public string Type { get; private set; }
        public DataContainerReference ContainerReference { get; set; }

        public event EventHandler Updated;
        public event EventHandler Refreshed;
        public event EventHandler OutputsGenerated;

        internal string Add(DataObject data)
        {
            lock (objects)
            {
                string name = data.BaseName ?? data.EntityType;
                // A name is unique among the objects of its type: objects of other types may share it (017 names a
                // parameter's optimization criterion after the parameter and finds it by its type and name).
                for (int i = 2; objects.Any(o => o.Name == name && o.EntityType == data.EntityType); i++) name = (data.BaseName ?? data.EntityType) + ":" + i;
                int at;
                string place = data.EntityType + "/" + name;
                if (removedAt.TryGetValue(place, out at) && removedAt.Remove(place)) objects.Insert(Math.Min(at, objects.Count), data);
                else objects.Add(data);
                RaiseEntitiesCreated(data, name);
                return name;
            }
        }

        public void Remove(DataObject data)
        {
            lock (objects)
            {
                int at = objects.IndexOf(data);
                if (at < 0) return;
                objects.RemoveAt(at);
                if (data.Name != null) removedAt[data.EntityType + "/" + data.Name] = at;
            }
            RaiseEntitiesDeleted(data);
        }

        public System.Collections.ObjectModel.ReadOnlyCollection<DataObject> GetAllDataObjects()
        {
            lock (objects) return objects.ToList().AsReadOnly();
        }

        public DataObjectList<T> GetDataObjectsByType<T>() where T : DataObject { return new DataObjectList<T>(GetAllDataObjects().OfType<T>()); }

        public IDisposable LockForReads() { return new ContainerLock(this); }

        public event EventHandler<ModifiedEventArgs> Modified;

        /// <summary>Marks the container's data of one usage (input, output) changed.</summary>
        public void SignalModified(SpecUsage usage) { if (Modified != null) Modified(this, new ModifiedEventArgs(usage)); }

        public void SignalUpdated() { if (Updated != null) Updated(this, EventArgs.Empty); }
        public void SignalRefreshed() { if (Refreshed != null) Refreshed(this, EventArgs.Empty); }
        public void SignalOutputsGenerated() { if (OutputsGenerated != null) OutputsGenerated(this, EventArgs.Empty); }

        private sealed class ContainerLock : IDisposable
        {
            private readonly object held;
            public ContainerLock(object held) { this.held = held; Monitor.Enter(held); }
            public void Dispose() { Monitor.Exit(held); }
        }
    }
}
