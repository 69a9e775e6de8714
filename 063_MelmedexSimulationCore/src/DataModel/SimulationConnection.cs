#region using Directives

using System;
using System.Collections;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melviren.Simulation.RemoteItf;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Utilities;

using Melviren.IPC.Remoting.Server;

#endregion using Directives

namespace Melmedex.Simulation.Core.DataModel
{
    /// <summary>
    /// Links project cells to editor-side DS ids and owns the live process connection. Lock and
    /// event counters are kept here so that they outlive any single process connection.
    /// </summary>
    [DataEntity("SimulationConnection", Exposure = ExposureLevel.Extreme)]
    public class SimulationConnection : DataObject, IResettable
    {
        //An object whose scope is the lifecycle of the connection. These
        //can be cached and used after the comment obtaining the requisite
        //IFullContext exits. The cached IFullContext need not be updated between
        //comands.
        private IFullContext callbackContext = null;
        //change to True in case DS launched Mechanical via WBU,  Application Manager will take care of of shutdown 
        private Boolean isConnectionHandledByApplicationManager = false;
        /// <summary>
        /// This is null whenever no editor process is attached. Every accessor below checks it
        /// before use and returns null rather than throwing.
        /// </summary>
        private SimulationProcessConnection processConnection = null;
        private bool hideInProgress = false;
        
        // Since the InAsynchronousEventHandler property is read on every step, resulting in many locks
        // per second, a separate lock is provided for it to avoid lock contention.
        private object inAsynchronousEventHandlerReferenceCountLock = new object();
        /// <summary>
        /// The count rises and falls through the InAsynchronousEventHandler setter.
        /// ClearMechanicalProcessConnectionData forces it back to zero.
        /// </summary>
        private int inAsynchronousEventHandlerReferenceCount = 0;
        
        // When _tempLWRef is set to null (as when we capture WB2 Model state), the Md:model is deleted
        // Since the provider node is placed in the Importer at a later step, we do not want to lose the
        // reference to the Md:model as soon as we come out of this step
        private DataReference _tempLWRef;

        // This flag can be used to detect if the application is attaching to an existing instance in multiple
        // stages.
        private Boolean _bIsMultiStageAttach = false;

        [Spec(Label = "SimulationConnection", Default = "SimulationConnection")]
        public string Caption;

        [Spec]
        public Dictionary<int, DataReference> EventIdToDataReferenceMap;

        //
        // Glossary for the next three lines:
        //
        // int - DS Id
        // CellType - type of data sharing cell associated with the DS Id (Geometry, Mesh, Setup, Solution, etc.)
        // DataReference - the data reference to the data sharing cell
        //
        // The class Pair<,> can be defined in C# codde that doesn't ship with Mechanical and is used in its place.
        // For a correct serialization, fields of the class are probably to be visible in the Python namespace.
        // Such implementation currently does not work for the Pair type, which results with failure to write
        // the Mechanical script (script.py).
        // This is the reason for temporal abandoning the less complicated
        // "Dictionary<int, Pair<PairValue,ValueType2>> DSIdToDataReferenceMap" structure
        //

        [Spec]
        public Dictionary<int, Dictionary<WB2CellType, DataReference>> DSIdToDataReferenceMap;

        [Spec]
        public Dictionary<string, List<string>> Attributes;

        public DataReference temporayLightweightModelReference
        {
            get { return _tempLWRef; }
            set { _tempLWRef = value; }
        }

        public bool IsInDesignPointUpdate = false;
        public bool ShouldCacheAllMechanicalEditorMessages = false;
        /// <summary>
        /// The count keeps going up even while no UI editor is running. That lets
        /// SetupSimulationRemotingConnection apply the lock once the editor connects.
        /// </summary>
        private int lockEditorReferenceCount = 0;
        private object lockEditorLock;

        /// <summary>
        /// Shows if application should lock the editor when
        /// it creates the connection.
        /// </summary>
        public bool ShouldLockEditorOnStartup
        {
            get { return lockEditorReferenceCount > 0; }
        }

        public Boolean IsMultiStageAttach
        {
            get { return _bIsMultiStageAttach; }
            set { _bIsMultiStageAttach = value; }
        }

        /// <summary>
        /// Gets the Mechanical application API, or null if the connection is not active.
        /// </summary>
        public ISimulationHelperWrapper MechanicalApplicationApi
        {
            get
            {
                if (processConnection != null)
                {
                    return processConnection.MechanicalApplicationApi;
                }
                return null;
            }
        }

        public IServerToClientConnection AddinToApplicationConnection
        {
            get
            {
                if (processConnection != null)
                {
                    return processConnection.AddinToApplicationConnection;
                }
                return null;
            }
        }

        public SimulationEventHandlers ApplicationToAddinEventHandlers
        {
            get
            {
                if (processConnection != null)
                {
                    return processConnection.ApplicationToAddinEventHandlers;
                }
                return null;
            }
        }

        public IFullContext CallbackContext
        {
            get { return callbackContext; }
        }

        /// <summary>
        /// Gets the process connection object.
        /// May be null if the connection is not active.
        /// </summary>
        public SimulationProcessConnection ProcessConnection
        {
            get { return processConnection; }
        }

        /// <summary>
        /// change to True in case DS launched Mechanical via WBU, Application Manager will take care of 
        /// of shutdown 
        /// </summary>
        public bool IsConnectionHandledByApplicationManager
        {
            get { return isConnectionHandledByApplicationManager; }
            set { isConnectionHandledByApplicationManager = value; }
        }

        public event EventHandler DisableStoppableChanged;

        public event EventHandler EnableStoppableChanged;

        public SimulationConnection(string name, DataObjectContainer owningContainer)
            :
            base(name, owningContainer)
        {
            Caption = "SimulationConnection";
            EventIdToDataReferenceMap = new Dictionary<int, DataReference>();
            IsInDesignPointUpdate = false;
            ShouldCacheAllMechanicalEditorMessages = false;
            DSIdToDataReferenceMap = new Dictionary<int, Dictionary<WB2CellType, DataReference>>();
            Attributes = new Dictionary<string, List<string>>();
            lockEditorReferenceCount = 0;
            lockEditorLock = new object();
        }

        /// <summary>
        /// Resets the app side connection object.
        /// </summary>
        void IResettable.Reset()
        {
        }

        /// <summary>
        /// Subscribes to disconnect only after the data is stored. DisposeProcessConnection removes
        /// the same handler before it disposes.
        /// </summary>
        public void SetMechanicalConnectionData(IFullContext callbackContext,
            SimulationProcessConnection processConnection)
        {
            ChangeNonPersistedMechanicalConnectionData(callbackContext, processConnection);

            if (this.processConnection != null)
            {
                this.processConnection.AddinToApplicationConnection.OnDisconnectingConnection += OnDisconnectingConnection;
            }
        }

        public void ChangeNonPersistedMechanicalConnectionData(IFullContext callbackContext,
            SimulationProcessConnection processConnection)
        {
            // callbackContext must not be null. CreateCallbackContext is called on it without any
            // check.
            this.callbackContext = callbackContext.CreateCallbackContext();
            this.processConnection = processConnection;
            if (this.processConnection != null 
                && this.processConnection.ApplicationToAddinEventHandlers != null)
            {
                // Re-points the existing event handlers at this object, so that editor events
                // reach the current connection.
                this.processConnection.ApplicationToAddinEventHandlers.ChangeConnectionObject(this);
            }
        }

        /// <summary>
        /// By default only the local wrapper is disposed, and the remote connection is left open.
        /// With shouldKillProcess set, the addin-to-application connection is disposed as well.
        /// </summary>
        public void DisposeProcessConnection(bool shouldKillProcess = false)
        {
            if (processConnection != null)
            {
                if (processConnection.AddinToApplicationConnection != null)
                {
                    processConnection.AddinToApplicationConnection.OnDisconnectingConnection -= OnDisconnectingConnection;
                }
                if (!shouldKillProcess)
                {
                    processConnection.DisposeWithoutKillingConnection();
                }
                else
                {
                    processConnection.Dispose();
                }
            }
            // This runs even when processConnection was already null, so the cleanup and the
            // design point deregistration always take place.
            ClearMechanicalProcessConnectionData();
        }

        public void ClearMechanicalProcessConnectionData()
        {
            // Waits at most about one second (10 × 100 ms) for in-flight handlers. After that the
            // count is forced to zero whether or not they finished.
            WaitForAsynchronousEventHandlersToComplete();
            lock (inAsynchronousEventHandlerReferenceCountLock)
            {
                inAsynchronousEventHandlerReferenceCount = 0;
            }
            ExternalProcessHandlers.DoCleanupForMechanicalClose(callbackContext, Container.ContainerReference);
            processConnection = null;
            callbackContext = null;
            isConnectionHandledByApplicationManager = false;
            Addin.StaticHelper._designPointEvtHandler.RemoveConnectionReference(Container.ContainerReference);
        }

        public void EventRegisterReference(int id, DataReference dref)
        {
            // If the id is already there, the reference is replaced. The last registration wins.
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
        /// A linear scan over every DS id and cell type, which returns the first match found. If
        /// nothing matches, the result is default, key 0 with the default cell type, rather than
        /// InvalidId.
        /// </summary>
        public KeyValuePair<int, WB2CellType> GetDSIdForDataReference(DataReference dr)
        {
            KeyValuePair<int, WB2CellType> result = new KeyValuePair<int, WB2CellType>();

            foreach (var item in DSIdToDataReferenceMap)
            {
                foreach (KeyValuePair<WB2CellType, DataReference> nestedItem in item.Value)
                {
                    if (nestedItem.Value == dr)
                    {
                        return new KeyValuePair<int, WB2CellType>(item.Key, nestedItem.Key);
                    }
                }

            }
            return result;
        }

        public DataReference GetDataReferenceForDSId(int DSId, WB2CellType CellType)
        {
            DataReference dataRef = null;

            Dictionary<WB2CellType, DataReference> cellTypeToDataRefMap = null;
            DSIdToDataReferenceMap.TryGetValue(DSId, out cellTypeToDataRefMap);

            if (cellTypeToDataRefMap != null)
            {
                if (CellType != WB2CellType.Undefined)
                {
                    cellTypeToDataRefMap.TryGetValue(CellType, out dataRef);
                }
                else
                {
                    // With Undefined, whichever cell reference TryFirst picks is returned.
                    // Dictionary order is not guaranteed, so that choice is arbitrary.
                    dataRef = ListOperations.TryFirst<DataReference>(cellTypeToDataRefMap.Values);
                }
            }

            return dataRef;
        }

        // this method is used to get the one cell associated with the connection which is having a Md Model state 
        
        public DataReference GetModelReference(IFullContext context)
        {
            // Returns the first reference whose container type is SimulationModel. Null entries
            // are skipped.
            foreach (var dataRefs in DSIdToDataReferenceMap.Values)
            {
                foreach (var dr in dataRefs.Values)
                {
                    if (null != dr && context.Project.GetContainerType(dr.Container) == "Melmedex.Simulation.Core.Addin:SimulationModel")
                        return dr;
                }
            }
            return null;

        }

        // this method is used to get the SimulationSetup references under the connection.
        public IEnumerable<DataReference> GetSetupReferences(IFullContext context)
        {
            List<DataReference> setupDataReferences = new List<DataReference>();

            foreach (var dataRefs in DSIdToDataReferenceMap.Values)
            {
                foreach (var dr in dataRefs.Values)
                {
                    if (null != dr && context.Project.GetContainerType(dr.Container) == "Melmedex.Simulation.Core.Addin:SimulationSetup")
                        setupDataReferences.Add(dr);
                }
            }
            return setupDataReferences;
        }

        // this method is used to get the SimulationSolution references under the connection.

        public IEnumerable<DataReference> GetSolutionReferences (IFullContext context )
        {
            List<DataReference> solutionDataReferences = new List<DataReference>();

            foreach (var dataRefs in DSIdToDataReferenceMap.Values)
            {
                foreach (var dr in dataRefs.Values)
                {
                    if (null != dr && context.Project.GetContainerType(dr.Container) == "Melmedex.Simulation.Core.Addin:SimulationSolution")
                        solutionDataReferences.Add(dr);
                }
            }
            return solutionDataReferences;
        }

        /// <summary>
        /// Adds the entry, or replaces the reference already stored for this DS id and cell type.
        /// </summary>
        public void CellRegisterDSId(int DSId, WB2CellType CellType, DataReference dref)
        {
            if (!DSIdToDataReferenceMap.ContainsKey(DSId))
            {
                Dictionary<WB2CellType, DataReference> map = new Dictionary<WB2CellType, DataReference>();
                map.Add(CellType, dref);
                DSIdToDataReferenceMap.Add(DSId, map);
            }
            else
            {
                if (!DSIdToDataReferenceMap[DSId].ContainsKey(CellType))
                {
                    DSIdToDataReferenceMap[DSId].Add(CellType, dref);
                }
                else
                {
                    DSIdToDataReferenceMap[DSId][CellType] = dref;
                }
            }
        }

        public void CellUnRegisterDSId(DataReference dref)
        {
            // The matches are collected first and removed in a second pass. Removing entries while
            // enumerating the dictionary would throw.
            List<Pair<int, WB2CellType>> keyPairsWithGivenDataRefs = new List<Pair<int, WB2CellType>>();

            foreach (var drefItem in DSIdToDataReferenceMap)
            {
                var dataRefEntries = DSIdToDataReferenceMap[drefItem.Key];

                foreach (var nestedDataRefItem in dataRefEntries.Keys)
                {
                    var currentDataRef = dataRefEntries[nestedDataRefItem];

                    if (currentDataRef == dref)
                    {
                        Pair<int, WB2CellType> keyPair = new Pair<int, WB2CellType>(drefItem.Key, nestedDataRefItem);
                        keyPairsWithGivenDataRefs.Add(keyPair);
                    }
                }
            }

            //Then remove the key pair (DSId, DataRefs) from DSIdToDataReferenceMap

            foreach (var pair in keyPairsWithGivenDataRefs)
            {
                if (DSIdToDataReferenceMap.ContainsKey(pair.First))
                {
                    var DataRefEntries = DSIdToDataReferenceMap[pair.First];

                    if (DataRefEntries.ContainsKey(pair.Second))
                    {
                        DataRefEntries.Remove(pair.Second);
                    }

                    // remove the CT (empty dict) entry from the DSIdToDataRefMap[DSId] dict.
                    if (DataRefEntries.Count == 0)
                    {
                        // A DS id with no cell types left is dropped, so that lookups by DS id
                        // return null.
                        DSIdToDataReferenceMap.Remove(pair.First);
                    }
                }
            }
        }

        /// <summary>
        /// Removes every cell type under the DS id. An id that is not present is ignored.
        /// </summary>
        public void CellUnRegisterDSId(int iDSId)
        {
            this.DSIdToDataReferenceMap.Remove(iDSId);
        }

        /// <summary>
        /// In SPER 197874, we reset the SimulationConnection object to fix a problem. But we have found that
        /// the reset will clear everything in the SimulationConnection object including the type of data sharing
        /// cell (Mesh, Setup, Solution, ... etc) behind each DSid. This will cause the update on data sharing cell
        /// failed.  So we need to keep the CT history before the reset.  In this way, we can create a cell correctly
        /// with the same type as before.
        /// 
        /// </summary>
        public void ClearDSIdToDataReferenceMapForReset()
        {
            // Only the map is replaced. Event ids, attributes and the lock count are kept.
            this.DSIdToDataReferenceMap = new Dictionary<int, Dictionary<WB2CellType, DataReference>>();
        }

        /// <summary>
        /// Check if we have valid connection with Mechanical.
        /// </summary>
        /// <returns>True if connection is fine.</returns>
        public bool IsRunning()
        {
            // AddinToApplicationConnection is assumed non-null whenever processConnection is set.
            if (processConnection != null
                && processConnection.AddinToApplicationConnection.IsClientRunningAndConnected())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Check if we have live and visual connection with Mechanical.
        /// </summary>
        /// <returns>True if Mechanical is running and is visual.</returns>
        public bool IsRunningUI()
        {
            if (IsRunning()
                && !processConnection.AddinToApplicationConnection.IsClientBatch())
            {
                return true;
            }
            return false;
        }
        
        public void LockEditor()
        {
            lock (lockEditorLock)
            {
                // The remote lock is only sent to a UI editor. The count is raised either way, so
                // the lock can be applied at startup later.
                if (IsRunningUI())
                {
                    processConnection.MechanicalApplicationApi.LockEditor();
                }
                lockEditorReferenceCount++;
            }
        }

        public void UnlockEditor()
        {
            lock (lockEditorLock)
            {
                // Extra unlock calls are clamped at zero, so the count never goes negative.
                if (lockEditorReferenceCount > 0)
                {
                    lockEditorReferenceCount--;
                }
                // Unlock is sent only when the last holder releases, and to batch editors as well
                // as UI ones.
                if (lockEditorReferenceCount == 0 && IsRunning())
                {
                    processConnection.MechanicalApplicationApi.UnlockEditor();
                }
            }
        }

        /// <summary>
        /// Indicate if the SimulationConnection is processing an asynchronous event handler call.
        /// </summary>
        public bool InAsynchronousEventHandler
        {
            get
            {
                bool isInAsynchronousEventHandler = false;
                lock (inAsynchronousEventHandlerReferenceCountLock)
                {
                    isInAsynchronousEventHandler = inAsynchronousEventHandlerReferenceCount > 0;
                }
                return isInAsynchronousEventHandler;
            }
            set
            {
                lock (inAsynchronousEventHandlerReferenceCountLock)
                {
                    if (value == true)
                    {
                        // The setter acts as a reference count: true adds one and false removes
                        // one. Pair each true with exactly one false.
                        inAsynchronousEventHandlerReferenceCount++;
                    }
                    else if (inAsynchronousEventHandlerReferenceCount > 0)
                    {
                        inAsynchronousEventHandlerReferenceCount--;
                    }
                }
            }
        }

        /// <summary>
        /// RSM is showing process indicator.
        /// </summary>
        public bool HideInProgress
        {
            get{ return hideInProgress; }
            set {hideInProgress = value;}
        }

        // Our DYSC does not get called when the connection goes away while Workbench is running (i.e., when Mechanical closes).
        // This means that it's up to us to pull the reference that we are holding and to let go of our SimulationProcessConnection
        // instance when the connection goes away.
        // Note that we do not dispose of the ServerToClientConnection instance here because the caller of the OnDisconnectingConnection
        // event handler is already doing that for us after this event handler returns.
        private void OnDisconnectingConnection(IServerToClientConnection sender, DisconnectingEventArgs args)
        {
            // The handler disposes without killing the connection, because the caller of this
            // event disposes the ServerToClientConnection afterwards.
            ExternalProcessHandlers.JournalExit(Container.ContainerReference);
            DisposeProcessConnection();
        }

        internal void FireDisableStoppableAction()
        {
            // Handlers receive null as their EventArgs.
            if (DisableStoppableChanged != null)
            {
                DisableStoppableChanged(this, null);
            }
        }

        internal void FireEnableStoppableAction()
        {
            if (EnableStoppableChanged != null)
            {
                EnableStoppableChanged(this, null);
            }
        }

        private void WaitForAsynchronousEventHandlersToComplete()
        {
            for (int i = 10; InAsynchronousEventHandler && 0 < i; --i)
            {
                System.Threading.Thread.Sleep(100);
            }
        }
    }
}
