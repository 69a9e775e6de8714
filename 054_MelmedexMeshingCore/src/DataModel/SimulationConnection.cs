/*
 * Holds the state of one meshing process connection for a container. Persisted Spec maps link
 * event ids and DSId/cell type pairs to DataReferences, and two nullable caches keep
 * assembly-meshing and solver settings read from the process helper. The non-persisted process
 * connection is set with SetMechanicalConnectionData or
 * ChangeNonPersistedMechanicalConnectionData. It is torn down by DisposeProcessConnection, which
 * the disconnect event also triggers, and by ClearMechanicalProcessConnectionData. Two
 * lock-guarded reference counts track asynchronous event handlers and editor locks, and several
 * methods may be called from different threads.
 */
using System;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melviren.Meshing.RemoteItf;
using Melviren.IPC.Remoting.Server;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Meshing.Core.Commands;
using Melmedex.Meshing.Core.DataModel.StringConstants;
using Melmedex.Utilities;

namespace Melmedex.Meshing.Core.DataModel
{
    [DataEntity(DataEntityInternal.SimulationConnection, Exposure = ExposureLevel.Internal)]
    public class SimulationConnection : DataObject, IResettable
    {
        #region DataModel

        #region Non-serializable local objects

        /// <summary>
        /// These fields are not marked Spec. They are set or reset by the connection methods below,
        /// and ClearMechanicalProcessConnectionData nulls or resets the first three.
        /// </summary>
        IFullContext callbackContext;
        bool isConnectionHandledByApplicationManager;
        bool hideInProgress;

        MeshingProcessConnection processConnection;

        #endregion

        #region Serializable spec objects

        // This is the caption for our connection
        [Spec(Label = "SimulationConnection", Default = "SimulationConnection")]
        public string Caption;

        // Maps an Id (eg. SimId which is persistent) to a DataReference (which is persistent)
        [Spec]
        public Dictionary<int, DataReference> EventIdToDataReferenceMap;
        
        /// <summary>
        /// Per DSId, holds at most one DataReference for each WB2CellType. A stored value may be
        /// null, as CellRegisterDSId allows.
        /// </summary>
        [Spec]
        public Dictionary<int, Dictionary<WB2CellType, DataReference>> DSIdToDataReferenceMap;

        [Spec]
        public Dictionary<string, List<string>> Attributes;

        public bool IsInDesignPointUpdate;

        public bool ShouldCacheAllMechanicalEditorMessages;

        // Is true if the mesh is generated as part of MeshAssembly.
        [Spec(Default = null)]
        public Nullable<bool> _IsAssemblyMeshing = null;
        /// <summary>
        /// Null means nothing is cached yet. The value is filled lazily by MeshingSolverSetting or
        /// eagerly by PopulateCachedValues.
        /// </summary>
        [Spec(Default = null)]
        public Nullable<int> _MeshingSolverSetting = null;
        /// <summary>
        /// Does nothing without a process connection. Otherwise it overwrites both caches with
        /// fresh values from the helper, even if they are already set.
        /// </summary>
        public void PopulateCachedValues()
        {
            if (MeshingApplicationApi == null)
            {
                return;
            }
            _IsAssemblyMeshing = MeshingApplicationApi.GetAssemblyMesh();
            _MeshingSolverSetting = MeshingApplicationApi.GetMeshingSolverSetting();
        }
        public bool GetAssemblyMeshCacheExists()
        {
            return _IsAssemblyMeshing.HasValue;
        }
        public bool MeshingSolverSettingCacheExists()
        {
            return _MeshingSolverSetting.HasValue;
        }

        // Return false if the generated mesh object of this container holds transfer data
        public bool isMeshingSystemIndependent()
        {
            // Returns true both when the container has no generated mesh object and when that
            // object's transferDataMap is empty.
            GeneratedMeshDataObject gmo = Addin.GetDataObject<GeneratedMeshDataObject>(Container);
            if (gmo != null)
            {
                if (gmo.transferDataMap.Count > 0)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// The cached value is used only when the mesh object holds transfer data. Otherwise the
        /// helper is queried again and the cache refreshed. With no process connection, false is
        /// returned and the cache is left as it was.
        /// </summary>
        public bool IsAssemblyMeshing()
        {
            if (_IsAssemblyMeshing.HasValue && !isMeshingSystemIndependent())
            {
                return _IsAssemblyMeshing.Value;
            }
            if (MeshingApplicationApi == null)
            {
                return false;
            }
            _IsAssemblyMeshing = MeshingApplicationApi.GetAssemblyMesh();
            return _IsAssemblyMeshing.Value;
        }
        /// <summary>
        /// Unlike IsAssemblyMeshing, any cached value is always preferred. Without a cache or a
        /// process connection it returns 0, and that 0 is not stored.
        /// </summary>
        public int MeshingSolverSetting()
        {
            if (_MeshingSolverSetting.HasValue)
            {
                return _MeshingSolverSetting.Value;
            }
            if (MeshingApplicationApi == null)
            {
                return 0;
            }
            _MeshingSolverSetting = MeshingApplicationApi.GetMeshingSolverSetting();
            return _MeshingSolverSetting.Value;
        }

        /// <summary>
        /// Guards the count behind InAsynchronousEventHandler. The object is created by the field
        /// initializer, so it exists before the constructor body runs.
        /// </summary>
        private object inAsynchronousEventHandlerReferenceCountLock = new object();
        private int inAsynchronousEventHandlerReferenceCount;
        #endregion
        #endregion

        /// <summary>
        /// True whenever LockEditor calls outnumber UnlockEditor calls. Because the count also
        /// rises while no UI is running, a lock taken before startup can still be seen here.
        /// </summary>
        public bool ShouldLockEditorOnStartup
        {
            get { return lockEditorReferenceCount > 0; }
        }

        /// <summary>
        /// Creates empty maps and the editor lock object. LockEditor and UnlockEditor depend on
        /// that lock object being non-null.
        /// </summary>
        public SimulationConnection(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
            Caption = DataEntityInternal.SimulationConnection;

            EventIdToDataReferenceMap = new Dictionary<int, DataReference>();
            IsInDesignPointUpdate = false;
            ShouldCacheAllMechanicalEditorMessages = false;

            DSIdToDataReferenceMap = new Dictionary<int, Dictionary<WB2CellType, DataReference>>();
            Attributes = new Dictionary<string, List<string>>();

            lockEditorReferenceCount = 0;
            lockEditorLock = new object();
        }

        #region Simulation interface
        void IResettable.Reset()
        {
        }
        #endregion Simulation interface

        // To only be called when a mechanical connection is established.
        // Method for the addin to set the mechanical connection data.
        public void SetMechanicalConnectionData(IFullContext callbackContext, MeshingProcessConnection processConnection)
        {
            // After the data is set, the disconnect handler is attached. Each call adds another
            // subscription to the connection's event.
            ChangeNonPersistedMechanicalConnectionData(callbackContext, processConnection);

            if (this.processConnection != null)
            {
                this.processConnection.AddinToApplicationConnection.OnDisconnectingConnection += new DisconnectingEventHandler(OnDisconnectingConnection);
            }
        }

        // Method for the addin to silently change the mechanical connection data.
        public void ChangeNonPersistedMechanicalConnectionData(IFullContext callbackContext, MeshingProcessConnection processConnection)
        {
            // The callbackContext argument must not be null, because a derived callback context is
            // created from it rather than stored directly.
            this.callbackContext = callbackContext.CreateCallbackContext();
            this.processConnection = processConnection;

            if (this.processConnection != null && this.processConnection.ApplicationToAddinEventHandlers != null)
            {
                // Points the process's event handlers at this object, so events from the
                // application reach this connection.
                this.processConnection.ApplicationToAddinEventHandlers.ChangeConnectionObject(this);
            }
        }

        // Method for the addin to dispose the process connection and then clear all mechanical connection data.
        public void DisposeProcessConnection()
        {
            // Detaches the disconnect handler before disposing, then nulls the field so that the
            // clear step below skips a second Dispose.
            if (processConnection != null)
            {
                if (processConnection.AddinToApplicationConnection != null)
                {
                    processConnection.AddinToApplicationConnection.OnDisconnectingConnection -= new DisconnectingEventHandler(OnDisconnectingConnection);
                }
                processConnection.Dispose();
                processConnection = null;
            }

            ClearMechanicalProcessConnectionData();
        }

        public void ClearMechanicalProcessConnectionData()
        {
            // Waits briefly for running handlers, then forces the count to zero whether or not
            // they have finished.
            WaitForAsynchronousEventHandlersToComplete();
            lock (inAsynchronousEventHandlerReferenceCountLock)
            {
                inAsynchronousEventHandlerReferenceCount = 0;
            }

            if (processConnection != null)
            {
                if (processConnection.AddinToApplicationConnection != null)
                {
                    processConnection.AddinToApplicationConnection.OnDisconnectingConnection -= new DisconnectingEventHandler(OnDisconnectingConnection);
                }
                processConnection.Dispose();
            }

            processConnection = null;
            callbackContext = null;
            isConnectionHandledByApplicationManager = false;
            // Also removes this container's entry from the shared design point event handler.
            Addin.StaticHelper._designPointEvtHandler.RemoveConnectionReference(Container.ContainerReference);
        }

        // Register an element ID to a DataReference (an entity)
        public void EventRegisterReference(int id, DataReference dref)
        {
            // Inserts or overwrites: a later registration for the same id replaces the earlier
            // DataReference.
            if (!EventIdToDataReferenceMap.ContainsKey(id))
            {
                EventIdToDataReferenceMap.Add(id, dref);
            }
            else
            {
                EventIdToDataReferenceMap[id] = dref;
            }
        }

        /// <summary>
        /// Returns null when the DSId is unknown, when the requested cell type is missing, or when
        /// the stored reference is null.
        /// </summary>
        public DataReference GetDataReferenceForDSId(int DSId, WB2CellType CellType)
        {
            DataReference returnVal = null;
            Dictionary<WB2CellType, DataReference> DSWithCellTypes = null;
            DSIdToDataReferenceMap.TryGetValue(DSId, out DSWithCellTypes);
            if (DSWithCellTypes != null)
            {
                // Passing UCT_INVALID means any cell type will do. Which value is returned then
                // depends on dictionary enumeration order.
                if (CellType != WB2CellType.UCT_INVALID)
                {
                    // specific cell type requested
                    DSWithCellTypes.TryGetValue(CellType, out returnVal);
                }
                else
                {
                    // any cell type will do. Just take the first one.
                    returnVal = ListOperations.TryFirst(DSWithCellTypes.Values);
                }
            }
            return returnVal;
        }
        /// <summary>
        /// Returns the first non-null reference, in enumeration order, whose container's project
        /// type equals ModelContainerType. Returns null if none matches.
        /// </summary>
        public DataReference GetModelReference(IFullContext context)
        {
            // We want to find a cell that belongs to a model container
            foreach (Dictionary<WB2CellType, DataReference> w2Cells in DSIdToDataReferenceMap.Values)
            {
                foreach (DataReference reference in w2Cells.Values)
                {
                    if ((reference != null) && context.Project.GetContainerType(reference.Container) == DataContainerTypes.ModelContainerType)
                        return reference;  // any cell of any transfer data will do
                }
            }
            return null;
        }
        /// <summary>
        /// Inserts or overwrites at the DSId/cell type pair and creates the inner dictionary on the
        /// DSId's first registration.
        /// </summary>
        public void CellRegisterDSId(int DSId, WB2CellType CellType, DataReference dref)
        {
            // dref can be null.
            if (!DSIdToDataReferenceMap.ContainsKey(DSId))
            {
                Dictionary<WB2CellType, DataReference> cellTypes = new Dictionary<WB2CellType, DataReference>();
                cellTypes.Add(CellType, dref);
                DSIdToDataReferenceMap.Add(DSId, cellTypes);
            }
            else if (!DSIdToDataReferenceMap[DSId].ContainsKey(CellType))
            {
                DSIdToDataReferenceMap[DSId].Add(CellType, dref);
            }
            else
            {
                DSIdToDataReferenceMap[DSId][CellType] = dref;
            }
        }

        public void CellUnRegisterDSId(DataReference dref)
        {
            // Search for dref and remove it.
            List<Pair<int, WB2CellType>> removeList = new List<Pair<int,WB2CellType>>();
            // Matches are collected first, because removing entries from a Dictionary while
            // enumerating it throws.
            foreach (int hashKey in DSIdToDataReferenceMap.Keys)
            {
                Dictionary<WB2CellType, DataReference> cellTypes = DSIdToDataReferenceMap[hashKey];
                foreach (WB2CellType type in cellTypes.Keys)
                {
                    DataReference lref = cellTypes[type];
                    if (lref == dref)
                    {
                        Pair<int, WB2CellType> p = new Pair<int, WB2CellType>(hashKey, type);
                        removeList.Add(p);
                    }
                }
            }

            foreach(Pair<int, WB2CellType> p in removeList)
            {
                if (DSIdToDataReferenceMap.ContainsKey(p.First))
                {
                    Dictionary<WB2CellType, DataReference> cellTypes = DSIdToDataReferenceMap[p.First];
                    
                    if (cellTypes.ContainsKey(p.Second))
                    {
                        cellTypes.Remove(p.Second);
                    }

                    // Drops the DSId entirely once its last cell type is gone, so no empty inner
                    // dictionaries are left.
                    if(cellTypes.Count == 0)
                    {
                        DSIdToDataReferenceMap.Remove(p.First);
                    }
                }
            }
        }

        /// <summary>
        /// Removes every cell type registered for the DSId. An unknown id is ignored.
        /// </summary>
        public void CellUnRegisterDSId(int iDSId)
        {
            DSIdToDataReferenceMap.Remove(iDSId);
        }

        public bool IsRunning()
        {
            // AddinToApplicationConnection is dereferenced without a null check, so a non-null
            // process connection is assumed to carry one.
            if(processConnection != null &&
                processConnection.AddinToApplicationConnection.IsClientRunningAndConnected())
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// True only for a running, connected client that is not in batch mode. LockEditor uses
        /// this to decide whether to lock.
        /// </summary>
        public bool IsRunningUI()
        {
            if(IsRunning() && !processConnection.AddinToApplicationConnection.IsClientBatch())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns null when not connected, which the cache methods above check before calling the
        /// helper.
        /// </summary>
        public ISimulationHelperWrapper MeshingApplicationApi
        {
            get { return processConnection != null ? processConnection.melvirenHelper : null; }
        }

        /// <summary>
        /// There is no null guard here or in ApplicationToAddinEventHandlers, so callers must have
        /// an established process connection.
        /// </summary>
        public IServerToClientConnection AddinToApplicationConnection
        {
            get { return processConnection.AddinToApplicationConnection; }
        }

        public SimulationEventHandlers ApplicationToAddinEventHandlers
        {
            get { return processConnection.ApplicationToAddinEventHandlers; }
        }
        public IFullContext CallbackContext
        {
            get { return callbackContext; }
        }

        public MeshingProcessConnection ProcessConnection
        {
            get { return processConnection; }
        }

        public bool IsConnectionHandledByApplicationManager
        {
            get { return isConnectionHandledByApplicationManager; }
            set { isConnectionHandledByApplicationManager = value; }
        }

        // Keeps track of whether we are currently in an asynchronous event handler
        // for use with synchronizing concurrent events
        public bool InAsynchronousEventHandler
        {
            get { lock (inAsynchronousEventHandlerReferenceCountLock) { return inAsynchronousEventHandlerReferenceCount > 0; } }
            // Works as a counter. For example, setting true twice and false once still reads true.
            // Setting false never takes the count below zero.
            set
            {
                lock (inAsynchronousEventHandlerReferenceCountLock)
                {
                    if (value)
                    {
                        inAsynchronousEventHandlerReferenceCount++;
                    }
                    else
                    {
                        if (inAsynchronousEventHandlerReferenceCount > 0)
                            inAsynchronousEventHandlerReferenceCount--;
                    }
                }
            }
        }

        public bool HideInProgress
        {
            get
            {
                return hideInProgress;
            }
            set
            {
                hideInProgress = value;
            }
        }

        /// <summary>
        /// Private delegates behind the two custom events below. The Fire methods invoke them with
        /// null EventArgs and do nothing when no handler is attached.
        /// </summary>
        private EventHandler DisableStoppableActionDele;
        private EventHandler EnableStoppableActionDele;

        internal void FireDisableStoppableAction()
        {
            if (DisableStoppableActionDele != null)
            {
                DisableStoppableActionDele(this, null);
            }
        }
        public event EventHandler DisableStoppableChanged
        {
            add { DisableStoppableActionDele += value; }
            remove { DisableStoppableActionDele -= value; }
        }

        internal void FireEnableStoppableAction()
        {
            if (EnableStoppableActionDele != null)
            {
                EnableStoppableActionDele(this, null);
            }
        }
        public event EventHandler EnableStoppableChanged
        {
            add { EnableStoppableActionDele += value; }
            remove { EnableStoppableActionDele -= value; }
        }


        #region "Events"
        /// <summary>
        /// Journals the exit for this container, then disposes the process connection, which also
        /// unsubscribes this handler.
        /// </summary>
        private void OnDisconnectingConnection(IServerToClientConnection sender, DisconnectingEventArgs args)
        {
            ExternalProcessHandlers.JournalExit(Container.ContainerReference);
            DisposeProcessConnection();
        }
        #endregion


        void WaitForAsynchronousEventHandlersToComplete()
        {
            // Polls at most 10 times at 100 ms, so it waits about one second at most before the
            // caller continues anyway.
            for (int waitCount = 10; InAsynchronousEventHandler && waitCount > 0; waitCount--)
            {
                System.Threading.Thread.Sleep(100);
            }
        }

        #region Lock Editor Code

        // LockEditor increments and UnlockEditor decrements the lock count of the editor.
        // The editor is locked only while the application runs with a UI, and unlocked
        // when the count returns to zero. These methods are called from various threads,
        // so they must be thread-safe.
        private int lockEditorReferenceCount;
        private object lockEditorLock;
        public void LockEditor()
        {
            lock (lockEditorLock)
            {
                // The lock is applied only with a running UI, yet the count is still incremented.
                // The later UnlockEditor calls therefore stay balanced.
                if (IsRunningUI())
                {
                    processConnection.melvirenHelper.LockEditor();
                }
                lockEditorReferenceCount++;
            }
        }

        public void UnlockEditor()
        {
            lock (lockEditorLock)
            {
                if (lockEditorReferenceCount > 0)
                    lockEditorReferenceCount--;
                // Unlock the editor ONLY when it is the last one.
                if (lockEditorReferenceCount == 0 && IsRunning())
                {
                    // Unlocking needs only a running client, not a UI, so the last UnlockEditor
                    // still releases the editor if the UI state has changed.
                    processConnection.melvirenHelper.UnlockEditor();
                }
            }
        }
        #endregion
    }
}
