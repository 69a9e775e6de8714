/*
 * Records which upstream data feeds which container, as nested dictionaries: container reference,
 * then upstream data reference, then data type string, each ending in a list of connection GUIDs.
 * AddConnection builds any missing levels on demand. RemoveConnection takes one GUID out and
 * prunes every level it leaves empty. BuildConnectionSet flattens the tree into Connection
 * objects. GetContainerConnections returns the model container's existing instance, or creates one
 * there if none can be bound.
 */
using System;
using System.Collections.Generic;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.AQWA.DataModel
{
    [DataEntity("ContainerConnections",
         Exposure = ExposureLevel.Internal)]
    public class ContainerConnections : DataObject
    {
        /// <summary>
        /// The GUID lists are not checked for duplicates, so adding the same GUID twice stores it
        /// twice.
        /// </summary>
        [Spec]
        public Dictionary<DataContainerReference, 
                    Dictionary<DataReference, 
                                Dictionary<string, List<Guid>>>> 
                                Connections;

        public ContainerConnections(string name, DataObjectContainer container):
            base(name, container)
        {
            this.Connections = new Dictionary<DataContainerReference,
                Dictionary<DataReference,
                    Dictionary<string, List<Guid>>>>();
        }

        /// <summary>
        /// Only the missing levels are created. For example, the first call for a new container
        /// builds all three levels with a one-element list; a later call with the same container
        /// and entity but a new data type adds just a new data type entry.
        /// </summary>
        public void AddConnection(DataContainerReference container, DataReference upstreamEntity, 
            string dataType, Guid connectionGuid)
        {
            if (this.Connections.ContainsKey(container))
            {
                if (this.Connections[container].ContainsKey(upstreamEntity))
                {
                    if (this.Connections[container][upstreamEntity].ContainsKey(dataType))
                    {
                        this.Connections[container][upstreamEntity][dataType].Add(connectionGuid);
                    }
                    else
                    {
                        this.Connections[container][upstreamEntity].Add(dataType, new List<Guid>() { connectionGuid });
                    }
                }
                else
                {
                    var l = new Dictionary<string, List<Guid>>();
                    l.Add(dataType, new List<Guid>() { connectionGuid });
                    this.Connections[container].Add(upstreamEntity, l);
                }
            }
            else
            {
                var l = new Dictionary<string, List<Guid>>();
                l.Add(dataType, new List<Guid>() { connectionGuid });
                var p = new Dictionary<DataReference, Dictionary<string, List<Guid>>>();
                p.Add(upstreamEntity, l);
                this.Connections.Add(container, p);
            }
        }

        /// <summary>
        /// Unknown container, entity or data type keys are ignored rather than treated as errors.
        /// </summary>
        public void RemoveConnection(DataContainerReference container, DataReference upstreamEntity, 
            string dataType, Guid connectionGuid)
        {
            if (this.Connections.ContainsKey(container))
            {
                if (this.Connections[container].ContainsKey(upstreamEntity))
                {
                    if (this.Connections[container][upstreamEntity].ContainsKey(dataType))
                    {
                        // When the list holds only the given guid the whole data type is dropped;
                        // otherwise only that guid is removed from the list, if present.
                        if (this.Connections[container][upstreamEntity][dataType].Count == 1
                            && this.Connections[container][upstreamEntity][dataType].Contains(connectionGuid))
                        {
                            this.Connections[container][upstreamEntity].Remove(dataType);
                        }
                        else
                        {
                            this.Connections[container][upstreamEntity][dataType].Remove(connectionGuid);
                        }
                        // Drops the entity once its last data type is gone, so no empty inner
                        // dictionary is left behind.
                        if (this.Connections[container][upstreamEntity].Count == 0)
                        {
                            this.Connections[container].Remove(upstreamEntity);
                        }
                    }
                    // This check also runs when the data type was not found, which is harmless
                    // because an existing container entry is never empty after these methods.
                    if (this.Connections[container].Count == 0)
                    {
                        this.Connections.Remove(container);
                    }
                }
            }
        }

        public void RemoveAll()
        {
            this.Connections.Clear();
        }

        /// <summary>
        /// Produces one Connection per stored GUID entry, so a GUID listed under two data types
        /// yields two Connection objects.
        /// </summary>
        public Set<Connection> BuildConnectionSet()
        {
            Set<Connection> set = new Set<Connection>();
            foreach (var container in this.Connections)
            {
                foreach (var upstreamEntity in container.Value)
                {
                    foreach (var dataType in upstreamEntity.Value)
                    {
                        foreach (var guid in dataType.Value)
                        {
                            set.Add(new Connection(container.Key, upstreamEntity.Key, dataType.Key, guid));
                        }
                    }
                }
            }
            return set;
        }

        /// <summary>
        /// Binds the first "ContainerConnections" reference in the model container; a new object is
        /// built only when no such reference exists or the bind returns null.
        /// </summary>
        internal static ContainerConnections GetContainerConnections(IFullContext context, DataContainerReference modelContainer)
        {
            var cc = context.GetDataReferencesByType(modelContainer, "ContainerConnections").TryFirst();
            ContainerConnections containerConnections = null;
            if (cc != null)
            {
                containerConnections = context.TryBind<ContainerConnections>(cc);
            }
            if (containerConnections == null)
            {
                var modelContainerObject = default(DataObjectContainer);
                // The container object is fetched under a read lock and the new instance is
                // constructed under a separate write lock, so the two locks are never held
                // together.
                using (context.ContainerReadLock(modelContainer))
                {
                    modelContainerObject = (DataObjectContainer)context.Project.GetContainerObject(modelContainer, Commands.AQWACommandsStringConstants.MagicKey);
                }
                using (context.ContainerWriteLock(modelContainer))
                {
                    containerConnections = new ContainerConnections("ModelContainerConnections", modelContainerObject);
                }
            }
            return containerConnections;
        }
    }
}
