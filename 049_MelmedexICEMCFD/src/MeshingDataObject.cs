/*
 * Defines a hidden mesh data entity that holds a port, a process id, a transfer file reference, a
 * connection map and the read-only Subsets flag, and routes acquire, release and retrieve requests
 * to command classes. A handler wired in the constructor reacts when Subsets alone changes. It
 * marks the container modified, suspends the container lock and looks up the master component's
 * state. At or below Unknown, with upstream sources present, it starts an asynchronous refresh
 * from the first Geometry source. Update swaps the transfer file for its design-point counterpart.
 */
using Melmedex.ProjectSchematic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using System.Collections.Generic;
using System;
using Melmedex.Core.Commands;
using Queries = Melmedex.ProjectSchematic.Queries;
namespace Melmedex.ICEMCFD
{
    [DataEntity("SimulationGeneratedMesh", Exposure = ExposureLevel.None)]
    [DataEntityMethod("AcquireDataConnection", typeof(AcquireMeshDataConnectionCommand))]
    [DataEntityMethod("ReleaseDataConnection", typeof(ReleaseMeshDataConnectionCommand))]
    [DataEntityMethod("RetrieveData", typeof(RetrieveMeshDataCommand))]
    internal class MeshingDataObject : DataObject, IUpdateFileReferenceDuringDesignPointChange
    {
        /// <summary>
        /// Hidden output that is not persisted; the constructor starts it at zero, as it does PID.
        /// </summary>
        [Spec(
            Label = "Port", 
            Usage = SpecUsage.Output, 
            IsPersistent = false, 
            Exposure = ExposureLevel.Hidden)]
        public int Port;

        [Spec(
            Label = "PID", 
            Usage = SpecUsage.Output, 
            IsPersistent = false, 
            Exposure = ExposureLevel.Hidden)]
        public int PID;

        [Spec]
        public DataReference TransferFile;

        /// <summary>
        /// Starts as an empty map in the constructor, so it is never null right after construction.
        /// </summary>
        [Spec(
            Label = "Connections", 
            Usage = SpecUsage.Output, 
            Exposure = ExposureLevel.Hidden)]
        public Dictionary<DataReference, Guid> Connections;

        /// <summary>
        /// Read-only input; a change to this property alone is what triggers the upstream refresh
        /// below.
        /// </summary>
        [Spec(
            Label = "Subsets From Named Selections",
            Group = "Upstream",
            Usage = SpecUsage.Input,
            Access = SpecAccess.ReadOnly,
            Exposure = ExposureLevel.None)]
        public bool Subsets;

        public MeshingDataObject(string name, DataObjectContainer container)
            : base(name, container)
        {
            Port = 0;
            PID = 0;
            Subsets = false;
            TransferFile = null;
            Connections = new Dictionary<DataReference, Guid>();

            // Subscribing here makes each instance react to edits of its own properties.
            PropertiesModified += ModelPropertiesModified;
        }

        private void ModelPropertiesModified(DataObject obj,
                                             string[] propNames,
                                             string[] memberPaths,
                                             Dictionary<string, SpecUsage> propChangeUsages,
                                             Dictionary<string, SpecUsage> memberPathChangeUsages,
                                             bool isUnderlyingDataModified)
        {
            // Requires Subsets to be the only changed name; a batch that changes Subsets together
            // with other properties skips the refresh.
            if (propNames.Length == 1 && propNames[0] == "Subsets")
            {
                obj.Container.SignalModified();

                // The lock stays suspended only for the queries and the refresh call inside this
                // block.
                using (CurrentContext.AsWriteContext.SuspendContainerLock(obj.Container.ContainerReference))
                {
                    DataReference cmpRef = Queries.GetMasterComponentForContainerQuery.InvokeAndWait(obj.Container.ContainerReference);

                    State state = Queries.GetComponentStateQuery.InvokeAndWait(cmpRef).State;

                    // Only states ordered at or below Unknown lead to a refresh; any higher state
                    // leaves the component as it is.
                    if (state <= State.Unknown)
                    {
                        var sources = Queries.GetSourcesForContainerQuery.InvokeAndWait(obj.Container.ContainerReference);

                        // Only Geometry has upstream

                        if (sources.Count > 0)
                        {
                            // Only the first container listed under Geometry is used as the
                            // refresh source.
                            DataContainerReference container = sources["Geometry"][0];

                            DataContainerReference[] containerReference = { container };

                            // Wraps the single source in a read-only collection, the form the
                            // refresh call takes.
                            IReadOnlyCollection<DataContainerReference> contRef = new System.Collections.ObjectModel.ReadOnlyCollection<DataContainerReference>(new List<DataContainerReference>(containerReference));
                            // refresh component

                            RefreshInvoker.InvokeAsync(CurrentContext.AsCommandContext, obj.Container.ContainerReference, false, contRef);
                        }
                    }
                }
            }
        }
        public void Update(IFullContext context)
        {
            // A null reference means there is no file to remap, so nothing changes.
            if (TransferFile != null)
            {
                DataReference dataRef = Melmedex.Core.FileManagement.Queries.GetDesignPointFileQuery.InvokeAndWait(context,
                                                                                                                TransferFile,
                                                                                                                null);
                TransferFile = dataRef;
            }
        }
    }
}
