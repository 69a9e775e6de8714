using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Melviren.Meshing.RemoteItf;
using Melmedex.Meshing.Core.DataModel;
using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Persistence.Commands;
using Melmedex.Core.Units;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Update;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.Remoting;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.UI;
using Melmedex.UI.Standard;
using Melmedex.UI.Workspaces;
using Melmedex.Meshing.Core.Commands.Parameters;
using Melmedex.Core.Locale;

namespace Melmedex.Meshing.Core.Commands
{
    /// <summary>
    /// Remoting endpoint that receives event callbacks from the meshing application. It maps them
    /// onto schematic state changes, parameter commands, file handling and refreshes, and can cache
    /// or block cell state events while the project is being changed.
    /// </summary>
    public class SimulationEventHandlers : MarshalByRefObject, ISimulationEventHandlers, ISimulationParameterEventHandlers, ISimulationStateEngineEventHandlers, IDisposable
    {
        /// <summary>
        /// Handlers read connectionObject when their body runs, so a swap here also affects events
        /// that are already queued but not yet run.
        /// </summary>
        internal void ChangeConnectionObject(SimulationConnection newConnectionObject)
        {
            connectionObject = newConnectionObject;
        }

        /// <summary>
        /// Does nothing when the model container has no SimulationConnection entity or the
        /// connection is not running.
        /// </summary>
        private void SetAllStateEventsSynchronous(IFullContext context, DataContainerReference modelContainer, bool eventsSynchronous)
        {
            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference connRef = helper.GetEntity(modelContainer, "SimulationConnection", null);
            if (connRef != null)
            {
                SimulationConnection conn = Addin.GetSimulationConnectionObject(context, connRef);
                if (conn.IsRunning())
                {
                    conn.MeshingApplicationApi.SetAllStateEventsSynchronous(eventsSynchronous);
                }
            }
        }

        /// <summary>
        /// Holds the state method and the original event args, not a resolved DataReference. The
        /// cell is looked up again at replay, when it may exist.
        /// </summary>
        private struct CachedCellStateChange
        {
            public delegate void cellStateChanged(IFullContext context, DataReference dr, bool OnlyIfContainerHasDataTransfer, bool isContactToolOnlyChange, bool isParameterValueChange, List<UInt32> objectCLSIDs, List<UInt32> propertyDISPIDs);
            public readonly cellStateChanged cellStateChangedMethod;
            public readonly EventArgs eventArgs;

            public CachedCellStateChange(cellStateChanged cellStateChangedMethod, EventArgs eventArgs)
            {
                this.cellStateChangedMethod = cellStateChangedMethod;
                this.eventArgs = eventArgs;
            }
        }

        /// <summary>
        /// Counted scope that makes cell state events be queued instead of applied. It must be
        /// disposed, for example with a using block, for the queue to be replayed.
        /// </summary>
        public class CacheCellStateEventsHelper : IDisposable
        {
            // Note that the CacheCellStateEventsHelper class is only intended for use in situations when the code in
            // SimulationEventHandlers is modifying the simulation database and it it undesirable for state flags in
            // the simulation database to be updated in response to simulation database changes in this manner.
            // This is different than the other helper classes in this file, used when working with the Model database.
            // The helpers for the Model database are intended to be used when it is desirable for state flags in the
            // Model database to be updated in response to database changes in this manner.
            private DataContainerReference _modelContainer;
            private bool _disposed = true;

            public CacheCellStateEventsHelper(IFullContext context, DataReference modelRef)
            {
                _disposed = false;
                _modelContainer = modelRef.Container;
                SimulationEventHandlers seh = Addin.GetSimulationEventHandlers(_modelContainer);
                if (seh != null)
                {
                    lock (seh._cachedCellStateEventsLock)
                    {
                        // The count is raised under the same lock the cell state handlers hold
                        // while deciding whether to cache, so every later event is either queued
                        // or applied, never half of each.
                        ++seh._cacheCellStateEventsReferenceCount;
                    }
                }
            }

            ~CacheCellStateEventsHelper()
            {
                Dispose(false);
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Only an explicit Dispose lowers the count and triggers replay. The finalizer path
            /// does nothing, so a helper that is never disposed leaves caching on.
            /// </summary>
            private void Dispose(bool disposing)
            {
                if (!this._disposed)
                {
                    if (disposing)
                    {
                        SimulationEventHandlers seh = Addin.GetSimulationEventHandlers(_modelContainer);
                        if (seh != null)
                        {
                            lock (seh._cachedCellStateEventsLock)
                            {
                                --seh._cacheCellStateEventsReferenceCount;
                            }
                            // Only the helper that brings the count back to zero replays the
                            // queue, so nested helpers defer replay to the outermost one.
                            if (seh._cacheCellStateEventsReferenceCount == 0)
                            {
                                seh.ProcessCachedCellStateEvents();
                            }
                        }
                    }
                }
                // We were not disposed and now we are.
                _disposed = true;
            }
        }

        public abstract class CellStateEventsHelper : IDisposable
        {
            protected IFullContext _context;
            protected DataContainerReference _modelContainer;
            private bool _disposed = true;

            /// <summary>
            /// Base constructor for the helpers that change how cell state events are handled. It
            /// makes the meshing application deliver state events synchronously, which flushes
            /// pending asynchronous events before a subclass constructor calls
            /// EnableSpecialBehavior.
            /// </summary>
            public CellStateEventsHelper(IFullContext context, DataContainerReference modelContainer)
            {
                _disposed = false;
                _context = context;
                _modelContainer = modelContainer;
                SimulationEventHandlers seh = Addin.GetSimulationEventHandlers(_modelContainer);
                if (seh != null)
                {
                    // First make sure all pending asynchronous events are processed.
                    seh.SetAllStateEventsSynchronous(_context, _modelContainer, true);
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            protected virtual void Dispose(bool disposing)
            {
                if (!this._disposed)
                {
                    if (disposing)
                    {
                        SimulationEventHandlers seh = Addin.GetSimulationEventHandlers(_modelContainer);
                        if (seh != null)
                        {
                            // Make sure all events that were fired in the meshing framework are processes synchronously also.
                            // Not sure if this is necessary.  In particular is possible that a SetCellModified event could be fired
                            // while _shouldBlockCellStateEvents is still true, and this SetCellModified event would then be ignored.
                            seh.SetAllStateEventsSynchronous(_context, _modelContainer, false);

                            DisableSpecialBehavior();
                        }
                    }
                }
                // We were not disposed and now we are.
                _disposed = true;
            }

            // The derived class should implement this method to begin any "special "behavior for this subclass
            // of CellStateEventsHelper.  This method will be called after all pending asynchronous cell state
            // events have been processed.  This means that the class' constructor will block, processing asynchronous
            // cell state events, before it begins the special behavior.
            protected abstract void EnableSpecialBehavior();

            // The derived class should implement this method to end any "special "behavior for this subclass
            // of CellStateEventsHelper.  This method will be called after a SetAllStateEventsSynchronous()
            // call to the supporting Model extension.  This means that the special behavior will stop after
            // all pending state change events have been processed.  Also, the Model extension is guaranteed to not
            // add any new state change events, because they will be processed synchronously.
            protected abstract void DisableSpecialBehavior();
        }

        public class BlockCellStateEventsHelper : CellStateEventsHelper
        {
            /// <summary>
            /// Blocking is counted, so several block scopes may overlap; events stay blocked until
            /// every one of them is disposed.
            /// </summary>
            public BlockCellStateEventsHelper(IFullContext context, DataContainerReference modelContainer)
                : base(context, modelContainer)
            {
                EnableSpecialBehavior();
            }

            protected override void EnableSpecialBehavior()
            {
                // The setter counts rather than assigns, so each helper adds one reference. Nested
                // or overlapping helpers keep events blocked until the last one is disposed.
                Addin.GetSimulationEventHandlers(_modelContainer)._shouldBlockCellStateEvents = true;
            }

            protected override void DisableSpecialBehavior()
            {
                Addin.GetSimulationEventHandlers(_modelContainer)._shouldBlockCellStateEvents = false;
            }
        }

        public class ParameterValueChangeHelper : CellStateEventsHelper
        {
            /// <summary>
            /// Marks state changes made within this scope as parameter value changes. The scope
            /// counts in the same way as blocking.
            /// </summary>
            public ParameterValueChangeHelper(IFullContext context, DataReference modelRef)
                : base(context, modelRef.Container)
            {
                EnableSpecialBehavior();
            }

            protected override void EnableSpecialBehavior()
            {
                Addin.GetSimulationEventHandlers(_modelContainer)._isParameterValueChanging = true;
            }

            protected override void DisableSpecialBehavior()
            {
                Addin.GetSimulationEventHandlers(_modelContainer)._isParameterValueChanging = false;
            }
        }

        internal const String MeshingWorkpage = "MeshingWorkpage";
        private delegate void ActivateEDADelegate();
        private delegate void ActivateParameterSummaryViewDelegate();

        private SimulationConnection connectionObject;

        // In general, the simulation database is kept up to data by handling
        // cell state events from the mechanical database.  However, there
        // can be situations when we don't want to change the state of the simulation
        // database.  For these situations, we can cache cell state change
        // events (mechanical database to simulation database), hold
        // them until we wish, and then put them back in the queue to be
        // processed on demand.
        //       If _cacheCellStateEventsReferenceCount is 0, there is no caching.
        //       If _cacheCellStateEventsReferenceCount is > 0, cell state events will be cached.
        //
        // If _shouldBlockCellStateEvents is true, cell state events are completely ignored.
        // This should only be true while opening a project.  The cell state system will
        // also generate events when concatenating a new simulation database to an
        // existing one.  In this case, cell states should be updated by processing the
        // backward dependency map explicitly ourselves.  Using events in this case
        // potentially updates the state of the model database or the backward dependency
        // map incorrectly.  See green box cases 18752 and 45-29731.
        private int _cacheCellStateEventsReferenceCount;
        /// <summary>
        /// Accessed only while holding _cachedCellStateEventsLock.
        /// </summary>
        private Queue<CachedCellStateChange> _cachedCellStateEvents;
        private object _cachedCellStateEventsLock;
        private int _blockCellStateEventsReferenceCount;
        private object _blockCellStateEventsLock;

        private int _isParameterValueChangeReferenceCount;
        private object _isParameterValueChangeLock;

        /// <summary>
        /// Runs the ACLE check-out and check-in work in arrival order.
        /// </summary>
        private RemotingAsynchronousFifoEventHelper _fifoHelper;
        private bool _disposed;

        /// <summary>
        /// Reference-counted flag backed by _blockCellStateEventsReferenceCount. Setting true
        /// increments the count and setting false decrements it. The getter is true while the count
        /// is above zero.
        /// </summary>
        private bool _shouldBlockCellStateEvents
        {
            get
            {
                bool blockEvents = false;
                lock (_blockCellStateEventsLock)
                {
                    blockEvents = _blockCellStateEventsReferenceCount > 0;
                }
                return blockEvents;
            }
            set
            {
                lock (_blockCellStateEventsLock)
                {
                    // A false set when the count is already zero is ignored, so the count never
                    // goes negative.
                    if (!value)
                    {
                        if (_blockCellStateEventsReferenceCount > 0)
                        {
                            _blockCellStateEventsReferenceCount--;
                        }
                    }
                    else
                    {
                        _blockCellStateEventsReferenceCount++;
                    }
                }
            }
        }

        /// <summary>
        /// Counted in the same way as _shouldBlockCellStateEvents: each true must be paired with
        /// one false, and extra falses stop at zero.
        /// </summary>
        private bool _isParameterValueChanging
        {
            get
            {
                bool valueChanging = false;
                lock (_isParameterValueChangeLock)
                {
                    valueChanging = _isParameterValueChangeReferenceCount > 0;
                }
                return valueChanging;
            }
            set
            {
                lock (_isParameterValueChangeLock)
                {
                    if (!value)
                    {
                        if (_isParameterValueChangeReferenceCount > 0)
                        {
                            _isParameterValueChangeReferenceCount--;
                        }
                    }
                    else
                    {
                        _isParameterValueChangeReferenceCount++;
                    }
                }
            }
        }

        public SimulationEventHandlers()
        {
            _disposed = false;
            _cachedCellStateEventsLock = new Object();
            _cachedCellStateEvents = new Queue<CachedCellStateChange>();
            _cacheCellStateEventsReferenceCount = 0;
            _blockCellStateEventsLock = new Object();
            _blockCellStateEventsReferenceCount = 0;
            _isParameterValueChangeLock = new Object();
            _isParameterValueChangeReferenceCount = 0;
            _fifoHelper = new RemotingAsynchronousFifoEventHelper();
        }

        ~SimulationEventHandlers()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The FIFO helper is disposed only on an explicit Dispose. It is not touched from the
        /// finalizer, where it may already have been finalised.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                if (disposing)
                {
                    this._fifoHelper.Dispose();
                }
            }

            // We were not disposed and now we are.
            _disposed = true;
        }


        /// <summary>
        /// A null lease gives this remoted object an unlimited lifetime, so the meshing
        /// application's proxy is not disconnected while it sits idle.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Called with _cachedCellStateEventsLock already held by the handlers; the nested lock
        /// re-enters on the same thread.
        /// </summary>
        private bool ShouldCacheCellStateEvents()
        {
            bool shouldCacheEvents = false;
            lock (_cachedCellStateEventsLock)
            {
                shouldCacheEvents = _cacheCellStateEventsReferenceCount > 0;
            }
            return shouldCacheEvents;
        }

        /// <summary>
        /// Replays events held while caching was on. Each event that was queued when the call began
        /// is looked at exactly once, so the loop ends even if no event can be resolved. For
        /// example, if three events are queued and one still has no DataReference, that one goes
        /// back to the tail and the queue holds one event afterwards, ready for a later call.
        /// </summary>
        public void ProcessCachedCellStateEvents()
        {
            lock (_cachedCellStateEventsLock)
            {
                // We need to keep looping through the queue until we have looked at each element once.
                // This is because we may not be able to do anything with an element when we initially remove it, but something may happen
                // later to make it possible to process the element.
                int numEventsQueued = _cachedCellStateEvents.Count;
                while (numEventsQueued > 0)
                {
                    // Remove an event from the queue.
                    CachedCellStateChange stateChange = _cachedCellStateEvents.Dequeue();

                    DataReference dr = GetDataReferenceForDSIdAndCellType(stateChange.eventArgs);
                    if (dr != null)
                    {
                        //
                        // Cached cell state changes are only ever created in response to
                        // CellStateChangeEventArgs, so the following cast should always succeed.
                        //
                        CellStateChangeEventArgs cellStateChangeEventArgs = stateChange.eventArgs as CellStateChangeEventArgs;
                        if (cellStateChangeEventArgs != null)
                        {
                            // Process the cached event.
                            stateChange.cellStateChangedMethod(connectionObject.CallbackContext, dr,
                                cellStateChangeEventArgs.IsDataTransferOnlyChange, cellStateChangeEventArgs.IsContactToolOnlyChange, false,
                                cellStateChangeEventArgs.ObjectCLSIDs, cellStateChangeEventArgs.PropertyDISPIDs);
                        }
                    }
                    else
                    {
                        // Unresolved events are re-queued rather than dropped, because the cell
                        // may exist by the next replay. Re-queued items are not looked at again in
                        // this call because the loop counts down from the starting size.
                        _cachedCellStateEvents.Enqueue(stateChange);
                    }
                    numEventsQueued--;
                }
            }
        }

        // This method is no longer used
        public void OnAfterSave(object obj, EventArgs args)
        {
        }

        public void OnCellModified(object sender, EventArgs eventArgs)
        {
            RemotingEventHelper.FrameworkAsynchronousEvent(this.connectionObject, connection => new AsynchronousEventHandlerTrackingHelper(connection), () =>
            {
                // Blocking takes precedence over caching. A blocked event is discarded outright,
                // not queued, so it is never replayed.
                if (!_shouldBlockCellStateEvents)
                {
                    // The cache lock is held across resolving, the cache decision and the state
                    // update. A helper therefore cannot start or stop caching partway through, and
                    // a replay cannot interleave with a live event. Monitor locks are re-entrant,
                    // so the nested lock in ShouldCacheCellStateEvents does not deadlock on this
                    // thread.
                    lock (_cachedCellStateEventsLock)
                    {
                        DataReference dr = GetDataReferenceForDSIdAndCellType(eventArgs);
                        if (dr == null)
                        {
                            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Event: cell modified - dr is null");
                        }
                        else
                        {
                            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Event: cell modified " +
                                "Reference = " + dr.Name + " container = " + dr.Container.Name);
                        }
                        // While caching, the event is queued even when dr is null, because the
                        // reference is resolved again at replay time.
                        if (ShouldCacheCellStateEvents())
                        {
                            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "--Caching event");
                            _cachedCellStateEvents.Enqueue(new CachedCellStateChange(StateHelper.SetCellModified, eventArgs));
                        }
                        else if (dr != null)
                        {
                            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "--Calling StateHelper.SetCellModified");
                            //
                            // CellStateChangeEventArgs are only ever created in response to
                            // CellStateChangeEventArgs, so the following cast should always succeed.
                            //
                            CellStateChangeEventArgs cellStateChangeEventArgs = eventArgs as CellStateChangeEventArgs;
                            if (cellStateChangeEventArgs != null)
                            {
                                StateHelper.SetCellModified(connectionObject.CallbackContext, dr,
                                    cellStateChangeEventArgs.IsDataTransferOnlyChange, cellStateChangeEventArgs.IsContactToolOnlyChange, _isParameterValueChanging,
                                    cellStateChangeEventArgs.ObjectCLSIDs, cellStateChangeEventArgs.PropertyDISPIDs);
                            }
                        }
                    }
                }
            });
        }

        public void OnCellOutputsGenerated(object sender, EventArgs eventArgs)
        {
            RemotingEventHelper.FrameworkAsynchronousEvent(this.connectionObject, connection => new AsynchronousEventHandlerTrackingHelper(connection), () =>
            {
                if (!_shouldBlockCellStateEvents)
                {
                    lock (_cachedCellStateEventsLock)
                    {
                        DataReference dr = GetDataReferenceForDSIdAndCellType(eventArgs);
                        if (dr == null)
                        {
                            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Event: cell outputs generated - dr is null");
                        }
                        else
                        {
                            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Event: cell outputs generated " +
                                "Reference = " + dr.Name + " container = " + dr.Container.Name);
                        }
                        // The outputs-generated event is skipped when the cell's container is
                        // already UpToDate. A null dr counts as not up to date, so the event is
                        // still cached while caching is on.
                        if (!CellAlreadyUpToDate(dr))
                        {
                            if (ShouldCacheCellStateEvents())
                            {
                                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "--Caching event");
                                _cachedCellStateEvents.Enqueue(new CachedCellStateChange(StateHelper.SetCellOutputsGenerated, eventArgs));
                            }
                            else if (dr != null)
                            {
                                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "--Calling StateHelper.SetCellOutputsGenerated");
                                //
                                // CellStateChangeEventArgs are only ever created in response to
                                // CellStateChangeEventArgs, so the following cast should always succeed.
                                //
                                CellStateChangeEventArgs cellStateChangeEventArgs = eventArgs as CellStateChangeEventArgs;
                                if (cellStateChangeEventArgs != null)
                                {
                                    StateHelper.SetCellOutputsGenerated(connectionObject.CallbackContext, dr,
                                        cellStateChangeEventArgs.IsDataTransferOnlyChange, cellStateChangeEventArgs.IsContactToolOnlyChange, _isParameterValueChanging,
                                        cellStateChangeEventArgs.ObjectCLSIDs, cellStateChangeEventArgs.PropertyDISPIDs);
                                }
                            }
                        }
                    }
                }
            });
        }

        public void OnCellAttentionRequired(object sender, EventArgs eventArgs)
        {
            RemotingEventHelper.FrameworkAsynchronousEvent(this.connectionObject, connection => new AsynchronousEventHandlerTrackingHelper(connection), () =>
            {
                if (!_shouldBlockCellStateEvents)
                {
                    lock (_cachedCellStateEventsLock)
                    {
                        DataReference dr = GetDataReferenceForDSIdAndCellType(eventArgs);
                        if (dr == null)
                        {
                            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Event: cell attention required - dr is null");
                        }
                        else
                        {
                            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Event: cell attention required " +
                                "Reference = " + dr.Name + " container = " + dr.Container.Name);
                        }
                        if (ShouldCacheCellStateEvents())
                        {
                            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "--Caching event");
                            _cachedCellStateEvents.Enqueue(new CachedCellStateChange(StateHelper.SetCellAttentionRequired, eventArgs));
                        }
                        else if (dr != null)
                        {
                            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "--Calling StateHelper.OnCellAttentionRequired");
                            //
                            // CellStateChangeEventArgs are only ever created in response to
                            // CellStateChangeEventArgs, so the following cast should always succeed.
                            //
                            CellStateChangeEventArgs cellStateChangeEventArgs = eventArgs as CellStateChangeEventArgs;
                            if (cellStateChangeEventArgs != null)
                            {
                                StateHelper.SetCellAttentionRequired(connectionObject.CallbackContext, dr,
                                    cellStateChangeEventArgs.IsDataTransferOnlyChange, cellStateChangeEventArgs.IsContactToolOnlyChange, _isParameterValueChanging,
                                    cellStateChangeEventArgs.ObjectCLSIDs, cellStateChangeEventArgs.PropertyDISPIDs);
                            }
                        }
                    }
                }
            });
        }

        public void OnStateAgnosticDatabaseChange(object sender, EventArgs args)
        {
            RemotingEventHelper.FrameworkAsynchronousEvent(this.connectionObject, connection => new AsynchronousEventHandlerTrackingHelper(connection), () =>
            {
                if (!_shouldBlockCellStateEvents)
                {
                    // A state-agnostic change marks the whole model container modified, without
                    // looking up a cell.
                    DataReference dr = GetModelReference();
                    if (dr != null)
                    {
                        StateSignaling.SignalModified(connectionObject.CallbackContext, dr.Container);
                    }
                }
            });
        }

        public void OnCreateParameter(object sender, EventArgs args)
        {
            RemotingEventHelper.FrameworkAsynchronousEvent(this.connectionObject, connection => new AsynchronousEventHandlerTrackingHelper(connection), () =>
            {
                Melviren.Meshing.RemoteItf.CreateParameterArgs ee = args as Melviren.Meshing.RemoteItf.CreateParameterArgs;
                // Queue this in a collection for now.  The owner will wait until processing is
                // done before releasing the license. We do this to avoid command queue issues because
                // of updatesResults.
                if (Addin.StaticHelper._exportDBResult != null)
                {
                    Addin.StaticHelper._exportDBResult.ListCreateParameterArgs.Add(ee);
                }
                else
                {
                    ParameterHelper.DoCreateParameter(connectionObject.CallbackContext, connectionObject.GetDataReference(), ee);
                }
            });
        }

        public void OnOutputParameterChanged(object sender, EventArgs args)
        {
            RemotingEventHelper.FrameworkAsynchronousEvent(this.connectionObject, connection => new AsynchronousEventHandlerTrackingHelper(connection), () =>
            {
                Melviren.Meshing.RemoteItf.CreateParameterArgs ee = args as Melviren.Meshing.RemoteItf.CreateParameterArgs;
                // A null unit is replaced with an empty string, so SetOutputParameter always gets
                // a non-null unit.
                if (String.IsNullOrEmpty(ee.Unit))
                {
                    ee.Unit = String.Empty;
                }
                SetOutputParameter.InvokeAndWait(connectionObject.CallbackContext, ee.id, ee.Value, ee.Unit, connectionObject.GetDataReference());
            });
        }

        public void OnRemoveParameter(object sender, EventArgs args)
        {
            RemotingEventHelper.FrameworkAsynchronousEvent(this.connectionObject, connection => new AsynchronousEventHandlerTrackingHelper(connection), () =>
            {
                Melviren.Meshing.RemoteItf.CreateParameterArgs ee = args as Melviren.Meshing.RemoteItf.CreateParameterArgs;
                RemoveParameter.InvokeAndWait(connectionObject.CallbackContext, ee.id, connectionObject.GetDataReference(), null);
            });
        }

        public void OnCADParameterValueChanged(object sender, EventArgs args)
        {
            RemotingEventHelper.FrameworkAsynchronousEvent(this.connectionObject, connection => new AsynchronousEventHandlerTrackingHelper(connection), () =>
            {
                Melviren.Meshing.RemoteItf.CreateParameterArgs ee = args as Melviren.Meshing.RemoteItf.CreateParameterArgs;
                SetCADParameter.InvokeAndWait(connectionObject.CallbackContext, ee.id, ee.Value, connectionObject.GetDataReference());
            });
        }

        public void OnCondensedGeometryEmptyPath(object sender, EventArgs args)
        {
            RemotingEventHelper.FrameworkSynchronousEvent(() =>
            {
                if (args == null)
                {
                    return;
                }
                MeshInformationEventArgs meiea = args as MeshInformationEventArgs;
                if (meiea == null)
                {
                    return;
                }
                int id = meiea.MeshId;

                // Only the mesh cell with the given meshing ID is marked modified. Null or other
                // argument types return without any change.
                DataReference dr = GetDataReferenceForDSIdAndCellType(id, WB2CellType.Mesh);
                if (dr != null)
                {
                    StateHelper.SetCellModified(connectionObject.CallbackContext, dr);
                }
            });
        }

        public void OnMeshFileEmptyPath(object sender, EventArgs args)
        {
            RemotingEventHelper.FrameworkSynchronousEvent(() =>
            {
                if (args == null)
                {
                    return;
                }

                MeshInformationEventArgs meiea = args as MeshInformationEventArgs;
                if (meiea == null)
                {
                    return;
                }

                int id = meiea.MeshId;

                DataReference dr = GetDataReferenceForDSIdAndCellType(id, WB2CellType.Mesh);
                if (dr != null)
                {
                    StateHelper.SetCellModified(connectionObject.CallbackContext, dr);
                }
            });
        }

        public void OnActivateParametersSummaryView(object sender, EventArgs args)
        {
            RemotingEventHelper.FrameworkSynchronousEvent(() =>
            {
                // The activation is queued to run asynchronously, so this synchronous event can
                // return before the workpage is shown.
                connectionObject.CallbackContext.InvokeOperationAsync("ActivateParameterSummary", ActivateParameterSummaryView);
            });
        }

        public void OnActivateEDAWorkspace(object sender, EventArgs args)
        {
            // This method is no longer used
        }

        public void OnAddCADMaterials(object obj, EventArgs args)
        {
            // This method is no longer used
        }

        public void OnMeshAssemblyUpdateRigidTransforms(object sender, EventArgs args)
        {
            RemotingEventHelper.FrameworkAsynchronousEvent(this.connectionObject, connection => new AsynchronousEventHandlerTrackingHelper(connection), () =>
            {
                MeshAssemblyUpdateRigidTransformsEventArgs argsRealType = (MeshAssemblyUpdateRigidTransformsEventArgs)args;
                foreach (KeyValuePair<String, RigidTransform> kvp in argsRealType.RigidTransforms)
                {
                    String filePath = kvp.Key;
                    DataReference meshImportOptionsRef = ProjectHierarchyHelpers.GetMeshImportOptionsBySource(connectionObject.CallbackContext, connectionObject.Container.ContainerReference, filePath);
                    if (meshImportOptionsRef != null)
                    {
                        RigidTransform rt = kvp.Value;
                        // This array and quantitiesToSet are parallel: index i pairs a property
                        // name with its value. Translations are in metres and rotations in
                        // degrees, and both arrays must keep the same order and length.
                        String[] qualifiedNames = new string[]
                        {
                            "RigidTransform.OriginX",
                            "RigidTransform.OriginY",
                            "RigidTransform.OriginZ",
                            "RigidTransform.ThetaXY",
                            "RigidTransform.ThetaYZ",
                            "RigidTransform.ThetaZX",
                        };
                        Quantity[] quantitiesToSet = new Quantity[]
                        {
                            new Quantity(rt.Translation[0], "m"),
                            new Quantity(rt.Translation[1], "m"),
                            new Quantity(rt.Translation[2], "m"),
                            new Quantity(rt.Rotation[0], "degree"),
                            new Quantity(rt.Rotation[1], "degree"),
                            new Quantity(rt.Rotation[2], "degree")
                        };

                        for (int i = 0; i < qualifiedNames.Length; ++i)
                        {
                            Quantity currentQuantity = DataModelHelper.GetProperty<Quantity>(connectionObject.CallbackContext, meshImportOptionsRef, qualifiedNames[i]);
                            // The new value is converted to the unit already stored on the
                            // property before the comparison, so both values are in one unit. For
                            // example, 0.5 m against a stored 500 mm becomes 500 mm, the
                            // difference is 0, and no command is issued.
                            quantitiesToSet[i] = quantitiesToSet[i].ConvertUnit(currentQuantity.Unit);
                            // A property is only set when it differs by more than 1e-15 in the
                            // stored unit. This avoids a set command, and the state change it
                            // brings, for values that are equal apart from round-off.
                            if (System.Math.Abs(quantitiesToSet[i].Value - currentQuantity.Value) > 1.0e-15)
                            {
                                SetEntityPropertyCommand.InvokeAndWait(connectionObject.CallbackContext, meshImportOptionsRef, qualifiedNames[i], quantitiesToSet[i]);
                            }
                        }

                        // TransformOriginal is only synchronised when the import makes copies.
                        if (DataModelHelper.GetProperty<int>(connectionObject.CallbackContext, meshImportOptionsRef, "NumberOfCopies") > 0)
                        {
                            if (DataModelHelper.GetProperty<bool>(connectionObject.CallbackContext, meshImportOptionsRef, "RigidTransform.TransformOriginal") != rt.TransformOriginal)
                            {
                                SetEntityPropertyCommand.InvokeAndWait(connectionObject.CallbackContext, meshImportOptionsRef, "RigidTransform.TransformOriginal", rt.TransformOriginal);
                            }
                        }
                    }
                }

                // Properties are always written first. Only the preview actions then trigger a
                // geometry preview or a full component refresh; any other action stops after the
                // property updates.
                if (argsRealType.AlignmentAction == ModelAssemblyAlignmentAction.ModelAssemblyAlignmentActionPreview)
                {
                    PreviewGeometry.InvokeAndWait(connectionObject.CallbackContext, connectionObject.Container.ContainerReference);
                }
                else if (argsRealType.AlignmentAction == ModelAssemblyAlignmentAction.ModelAssemblyAlignmentActionPreviewFullRegen)
                {
                    RefreshComponentCommand.InvokeAndWait(connectionObject.CallbackContext, GetMasterComponentForContainerQuery.InvokeAndWait(connectionObject.CallbackContext, connectionObject.Container.ContainerReference));
                    // The UI shows a green bar in the geometry tree but the icon for the geometry cell is not updated.
                    // In addition, the UI doesn't properly update the icon on the Customize | first button.
                    // Reported defect 236998
                }
            });
        }

        /// <summary>
        /// Runs directly on the remoting call rather than through the framework event helpers, so
        /// the files have been moved before the call returns to the meshing application.
        /// </summary>
        public void OnTemporaryDatabaseSave(object sender, EventArgs args)
        {
            IFullContext context = connectionObject.CallbackContext;
            TemporaryDatabaseSaveArgs obj = args as TemporaryDatabaseSaveArgs;

            // It we don't save to the ModelConverter cache and we're saving in a hierarchy we need to
            // Register it as a file reference
            DataReference modelRef = ListOperations.First(ProjectSchematicHelper.GetDataReferencesByType(context, connectionObject.Container.ContainerReference, "MechanicalModel"));
            DataReference modelFileRef = DataModelHelper.GetProperty<DataReference>(context, modelRef, "File");
            DataReference modelMeshFileRef = DataModelHelper.GetProperty<DataReference>(context, modelRef, "MeshFile");
            string fileToSave = Addin.GetSimFileName(context, modelRef, null);
            // On the first save, the temporary database is moved to the simulation file name,
            // registered, associated with the model container and stored in the model's File
            // property. On later saves, the existing file is backed up and then overwritten in
            // place.
            if (modelFileRef == null)
            {
                DataReference parentRef = Addin.GetSimFileRef(context);
                // Don't use MoveFile here because it doesn't overwrite existing files
                File.Move(obj.Filename, fileToSave);
                modelFileRef = RegisterFileCommand.InvokeAndWait(context, fileToSave, null, parentRef);
                AssociateFileWithContainerCommand.InvokeAndWait(context, modelFileRef, modelRef.Container);
                DataModelHelper.SetProperty(context, modelRef, "File", modelFileRef);
            }
            else
            {
                string fileName = DataModelHelper.GetProperty<string>(context, modelFileRef, "Location");
                BackupMoveHelper bg = new BackupMoveHelper(connectionObject.CallbackContext, modelRef.Container, null, null);
                // The backup is taken before the delete below, so the previous database survives
                // in the backup.
                bg.BackupMechanicalDatabase();
                // The delete is required because File.Move does not overwrite an existing
                // destination.
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
                File.Move(obj.Filename, fileName);
            }

            // The mesh part of the save sits beside the temporary file with ".acmo" appended. If
            // Filename is A, the mesh file is A.acmo and it moves to fileToSave + ".acmo".
            if (modelMeshFileRef == null)
            {
                DataReference parentRef = Addin.GetSimMeshFileRef(context);

                // Fix defect 202139.  If we don't have a mesh license but the user
                // has modified their mesh file separately the next step of MoveFile
                // will fail.  So, I'll check to see if saveMeshFileInSeparateFile is true
                // on the mesh property sheet and only call BIWorking if it is.  I won't
                // test to see if we really have a file or not because I know we've modified
                // it.

                DataReference meshProp = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, modelRef.Container, "MeshProperties"));
                if (meshProp != null)
                {
                    bool splitMeshFile = DataModelHelper.GetProperty<bool>(context, meshProp, "saveMeshFileInSeparateFile");
                    // A new mesh file is only registered when the mesh properties ask for the mesh
                    // to be saved in a separate file. With no MeshProperties entity, nothing is
                    // done.
                    if (splitMeshFile)
                    {
                        //  Don't use MoveFile because it doesn't overwrite existing files
                        File.Move(obj.Filename + ".acmo", fileToSave + ".acmo");
                        modelMeshFileRef = RegisterFileCommand.InvokeAndWait(context, fileToSave + ".acmo", null, parentRef);
                        AssociateFileWithContainerCommand.InvokeAndWait(context, modelMeshFileRef, modelRef.Container);
                        DataModelHelper.SetProperty(context, modelRef, "MeshFile", modelMeshFileRef);
                    }
                }
            }
            else
            {
                string fileName = DataModelHelper.GetProperty<string>(context, modelMeshFileRef, "Location");
                // The delete is required for the same reason as above: File.Move will not replace
                // the stored mesh file.
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
                File.Move(obj.Filename + ".acmo", fileName);
            }
        }

        public void OnFileSaveProject(object sender, EventArgs args)
        {
            RemotingEventHelper.FrameworkAsynchronousEvent(this.connectionObject, connection => new AsynchronousEventHandlerTrackingHelper(connection), () =>
            {
                if (args != null)
                {
                    // AllowBusyAPICall is taken from the event for the duration of the save and
                    // reset to false in finally, even if the save throws.
                    AllowBusyAPICallEventArgs allowBusyAPICallEventArgs = args as AllowBusyAPICallEventArgs;
                    if (allowBusyAPICallEventArgs != null && connectionObject != null)
                    {
                        connectionObject.MeshingApplicationApi.AllowBusyAPICall = allowBusyAPICallEventArgs.AllowBusyAPICall;
                    }
                }
                try
                {
                    // An interactive session saves through the UI operation, while batch mode runs
                    // SaveCommand directly.
                    if (UIManager.IsRunningInteractively)
                    {
                        UIManager.Instance.InvokeOperation(typeof(SaveProjectOperation));
                    }
                    else
                    {
                        SaveCommand.InvokeAndWait(connectionObject.CallbackContext, null, true);
                    }
                }
                finally
                {
                    if (connectionObject != null)
                    {
                        connectionObject.MeshingApplicationApi.AllowBusyAPICall = false;
                    }
                }
            });
        }

        public void OnUpdateMeshCell(object sender, EventArgs args)
        {
            RemotingEventHelper.FrameworkSynchronousEvent(() =>
            {
                // We are not sure why, but for some reason if we update the mesh before 
                // we update the geometry our geometry update would fail. The exception
                // is thrown when the GeometryToParts property is called. As a remedy
                // we will first update the geoemtry and then the mesh cell.
                DataReference modelContainerRef = GetModelReference();
                if (modelContainerRef != null)
                {
                    // wait until the geometry is updated, before the update the mesh.
                    // This will ensure that the mesh has most current data when its update stars.
                    ReadOnlyCollection<DataReference> components = GetComponentsForContainerQuery.InvokeAndWait(connectionObject.CallbackContext, modelContainerRef.Container, false);
                    DataReference meshCell = ListOperations.TryFirst(components);
                    UpdateComponentCommand.InvokeAndWait(connectionObject.CallbackContext, meshCell, true, null);
                }
            });
        }

        public void OnSolve(object sender, EventArgs e)
        {
            // The args are cast outside the asynchronous body and captured by the closure.
            SolveEventArgs solveArgs = e as SolveEventArgs;
            RemotingEventHelper.FrameworkAsynchronousEvent(this.connectionObject, connection => new AsynchronousEventHandlerTrackingHelper(connection), () =>
            {
                StandardEvent ee = new StandardEvent("Solve", "Mechanical", "EventHandler");
                ee.AddData("SolveHandlerName", solveArgs.SolveHandlerName);
                ee.AddData("EnvironmentIds", solveArgs.EnvironmentIds);
                connectionObject.CallbackContext.EventManager.PublishAndWait(ee);
            });
        }

        public void OnAddMessage(object sender, EventArgs args)
        {
            RemotingEventHelper.FrameworkAsynchronousEvent(this.connectionObject, connection => new AsynchronousEventHandlerTrackingHelper(connection), () =>
            {
                // Log the message to the console instead of the UI when the user has not not
                // opened a mechanical editor yet.  This happens when a transform alert is raised.  The
                // transform code will add messages to the little window in the Simulation and Meshing
                // World when data is connected before the mechanical UI is shown.
                //
                // It would probably be more appropriate to check to see if this cell IsSelected
                // and in RebuildPrimary, but doing it this way could slow down graphics refreshes.

                if (connectionObject.ShouldCacheAllMechanicalEditorMessages
                    || !connectionObject.IsRunningUI()
                    || !Addin.IsCurrentDesignPointFirstDesignPoint(connectionObject.CallbackContext))
                {
                    AddMessageEventArgs messageArgs = args as AddMessageEventArgs;
                    Addin.AddMechanicalEditorBatchModeMessage(connectionObject.CallbackContext, messageArgs.Message, messageArgs.Level);
                }
            });
        }


        //
        // Right now, we are not calling refresh data at PM or CDB because we update the results on RebuildCacheObject
        // This is because if there is a schema change we will not be able to access the ProjectHierarchy file. The schema
        // change is causing the migration code to run after IConnection.Start
        //

        public void OnRefreshData(object sender, EventArgs args)
        {
            RemotingEventHelper.FrameworkSynchronousEvent(() =>
            {
                try
                {
                    // Busy API calls stay allowed while the refresh runs, so the meshing
                    // application can be called back during it. The flag is cleared in finally
                    // whatever happens.
                    connectionObject.MeshingApplicationApi.AllowBusyAPICall = true;
                    RefreshDataEventArgs refreshArgs = args as RefreshDataEventArgs;
                    if (refreshArgs.Type == RefreshDataType.Geometry)
                    {
                        // Refresh the attached geometry file.

                        DataReference modelContainerRef = GetModelReference();
                        if (modelContainerRef != null)
                        {
                            // PROJECT_PICKUP_FIX
                            // For the readers of this code:
                            // ModelValidity cannot be used here for determining if we need to refresh the geometry.
                            // ModelValidity is updated in response to the OnCellModified event, which comes later in the pre-refresh stage
                            // I used the state of the attention required bit for the mesh cell to determine if we should refresh
                            RefreshModel.InvokeAndWait(
                                connectionObject.CallbackContext,
                                modelContainerRef.Container,
                                null,
                                /* only update cells that need refresh*/ true,
                                /* regenerate meshes */false);
                        }
                    }
                    else if (refreshArgs.Type == RefreshDataType.Results)
                    {
                        // Refresh the attached mesh file.  We don't want to refresh results

                        DataReference modelContainerRef = GetModelReference();
                        if (modelContainerRef != null)
                        {
                            // Get the geometry container reference.
                            DataSourceHelper dsh = new DataSourceHelper(this.connectionObject.CallbackContext);
                            // First the geometry container is looked for as a direct upstream
                            // source of the model container.
                            DataContainerReference geometryContainer = dsh.GetSourceContainer(modelContainerRef.Container, "Melmedex.DesignModeler.Core.Addin:Geometry");

                            // If we didn't find the geometry container directly, we may have ContainerConnection objects as upstream sources.
                            // This occurs when we have different representations of the same model.  For example, we have a model in Mechanical and
                            // the Mesh cell attached in System Coupling.  In this case, System Coupling has an upstream source on the model container
                            // but the data manager has created a ContainerConnections object in between the model and the Mesh cell in the Simulation DS.
                            if (geometryContainer == null)
                            {
                                // Get all datatransfer containers where our model cell is one of the transfer partners.
                                IEnumerable<DataReference> mcs = ProjectSchematicHelper.GetDataReferencesByType(connectionObject.CallbackContext, modelContainerRef.Container, "ContainerConnections");
                                if (mcs != null)
                                {
                                    // If several connections carry geometry, the last one found
                                    // wins.
                                    foreach (DataReference dr in mcs)
                                    {
                                        ContainerConnections mc = DataModelHelper.TryBind<ContainerConnections>(connectionObject.CallbackContext, dr);
                                        foreach (Connection c in mc.BuildConnectionSet())
                                        {
                                            DataReference connectionRef = TransferDataHelper.RetrieveData(connectionObject.CallbackContext, c.upstreamEntity, c.connectionGuid);

                                            // A connection only counts when it has transferred
                                            // data and its data type is "Geometry".
                                            if (connectionRef != null && c.dataType.Equals("Geometry"))
                                            {
                                                geometryContainer = c.container;
                                            }
                                        }
                                    }
                                }
                            }

                            if (geometryContainer != null)
                            {
                                // The refresh is limited to the geometry container so that other
                                // upstream inputs are not refreshed.
                                List<DataContainerReference> updateContainers = new List<DataContainerReference>(1);
                                updateContainers.Add(geometryContainer);
                                RefreshModel.InvokeAndWait(
                                    connectionObject.CallbackContext,
                                    modelContainerRef.Container,
                                /* refreshRequestContainers*/new ReadOnlyCollection<DataContainerReference>(updateContainers),
                                /* onlyUpdateCellsThatNeedRefresh*/ true,
                                /* regenerate meshes */ false);
                            }
                        }
                    }
                }
                finally
                {
                    connectionObject.MeshingApplicationApi.AllowBusyAPICall = false;
                }
            });
        }

        public void OnFutureIntentChanged(object sender, EventArgs args)
        {
            // This method is no longer used
        }

        public void OnRequestACLERelease(object sender, EventArgs args)
        {
            // We have events published from the Framework which the ACLE will be subscribed to.
            RemotingEventHelper.FrameworkAsynchronousEvent(this.connectionObject, connection => new AsynchronousEventHandlerTrackingHelper(connection), () =>
            {
                RequestAcleReleaseEvent ee = new RequestAcleReleaseEvent("MESH");
                EventManager.FrameworkInstance.PublishAndWait(ee);
            });
        }

        public void OnACLECheckedOut(object sender, EventArgs args)
        {
            // We've been asked to make sure that other mechanical editors opened by this project
            // should be in browse mode.
            _fifoHelper.FrameworkAsynchronousFifoEvent(() =>
            {
                ExternalProcessHandlers.SetBrowseModeInOtherMechanicalEditorsIfNecessary(connectionObject.CallbackContext, connectionObject.Container.ContainerReference);
            });
        }

        public void OnACLECheckedIn(object sender, EventArgs args)
        {
            // We've been asked to make sure that other mechanical editors opened by this project
            // should be in browse mode.
            _fifoHelper.FrameworkAsynchronousFifoEvent(() =>
            {
                ExternalProcessHandlers.SetBrowseModeInOtherMechanicalEditorsIfNecessary(connectionObject.CallbackContext, connectionObject.Container.ContainerReference);
            });
        }

        public void OnBackupFiles(object sender, EventArgs args)
        {
            RemotingEventHelper.FrameworkAsynchronousEvent(this.connectionObject, connection => new AsynchronousEventHandlerTrackingHelper(connection), () =>
            {
                BeforeActionEventArgs beforactionea = args as BeforeActionEventArgs;

                // Using the meshing ID find the DataReference.
                DataReference dr = GetDataReferenceForDSIdAndCellType(beforactionea.ObjectID, WB2CellType.Model);

                if (dr != null)
                {
                    BackupMoveHelper bg = new BackupMoveHelper(connectionObject.CallbackContext, dr.Container, null, beforactionea.FilesToKeep);
                    bg.BackupAddinFiles();
                }

                // Additional files are copied to the backup, while the add-in files above are
                // moved.
                if (beforactionea.AdditionalFilesToBackup.Count != 0)
                {
                    BackupCopyHelper bg = new BackupCopyHelper(connectionObject.CallbackContext, null, null);
                    bg.BackupFiles(beforactionea.AdditionalFilesToBackup);
                }

            });
        }

        public void OnBeforeCleanContactTool(object sender, EventArgs args)
        {
            RemotingEventHelper.FrameworkAsynchronousEvent(this.connectionObject, connection => new AsynchronousEventHandlerTrackingHelper(connection), () =>
            {
                BeforeActionEventArgs beforactionea = args as BeforeActionEventArgs;

                DataReference dr = GetModelReference();

                if (dr != null)
                {
                    // Contact tool files are backed up before the model container is signalled
                    // modified.
                    BackupMoveHelper bg = new BackupMoveHelper(connectionObject.CallbackContext, dr.Container, beforactionea.ContactToolDirectoryName, null);
                    bg.BackupContactToolFiles();
                    StateSignaling.SignalModified(connectionObject.CallbackContext, dr.Container);
                }
            });
        }

        public void OnDownloadResultsComplete(object sender, EventArgs args)
        {
            // This method is no longer used
        }

        public void OnSelectiveGeometryUpdate(object sender, EventArgs args)
        {
            RemotingEventHelper.FrameworkSynchronousEvent(() =>
            {
                // GetModelReference is used here without a null check, unlike the other handlers.
                DataContainerReference modelContainerRef = GetModelReference().Container;
                SourceContainerDictionary sourceContainerDictionary = ProjectSchematicHelper.GetModifiedUpstreamContainers(connectionObject.CallbackContext, modelContainerRef);
                // Find out if the only thing that has changed is the upstream Geometry (to DesignModeler or SCDM).
                if (sourceContainerDictionary.ContainsKey("Geometry"))
                {
                    if (sourceContainerDictionary.Count == 1)
                    {
                        // In this case, it is ok to refresh the Mesh cell like we would if we had made the modification in 
                        // DesignModeler or SCDM.
                        StateSignaling.SignalRefreshed(connectionObject.CallbackContext, modelContainerRef);
                        ErrorHelper.PublishInfoMessage(Message.Format("The user performed a selective geometry update in Meshing.  Although the Mesh cell has been refreshed, all parts in the geometry may not be up to date in Meshing."));
                    }
                    else
                    {
                        ErrorHelper.PublishInfoMessage(Message.Format("The user performed a selective geometry update in Meshing.  Additional inputs to the Mesh cell have changed, so it will not be refreshed."));
                    }
                }
            });
        }

        public void OnMeshingWantsToHide(object sender, EventArgs args)
        {
            // This overload takes no connection, so InAsynchronousEventHandler is not set while
            // this handler runs.
            RemotingEventHelper.FrameworkAsynchronousEvent(() =>
            {
                DataReference modelRef = GetModelReference();
                if (modelRef != null)
                {
                    Addin.MeshingWantsToHide(modelRef.Container);
                }
            });
        }

        private void ActivateEDAWorkspace()
        {
            // This method is no longer used
        }

        /// <summary>
        /// Creates the meshing workpage on first use and then reuses it. Exceptions are traced and
        /// swallowed because this runs as an asynchronous operation with no caller to report to.
        /// </summary>
        private void ActivateParameterSummaryView()
        {
            try
            {
                if (!Workspace.WorkpageExists(MeshingWorkpage))
                {
                    Workspace.CreateWorkpage(MeshingWorkpage, Workspace.BasicViews);
                }
                Workspace.ActivateWorkpage(MeshingWorkpage);
            }
            catch (Exception ex)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.Message);
            }
        }

        private void RefreshCopiedSystem(DataReference system, IProtectedContext context, IFullContext cmdContext)
        {
            try
            {
                List<DataReference> drs = DataModelHelper.GetProperty<List<DataReference>>(context, system, "Components");
                foreach (DataReference dr in drs)
                {
                    DataContainerReference container = DataModelHelper.GetProperty<DataContainerReference>(context, dr, "DataContainer");
                }
            }
            catch (Exception ex)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
            }
        }

        /// <summary>
        /// Returns null when there is no connection or the args are not CellStateChangeEventArgs.
        /// Callers treat null as an unresolved cell.
        /// </summary>
        private DataReference GetDataReferenceForDSIdAndCellType(EventArgs eventArgs)
        {
            DataReference dr = null;
            if (connectionObject != null)
            {
                //
                // This cast to CellStateChangeEventArgs should work because we expect this method to only
                // be called for "Cell" (we control all publishers of these events).
                //
                CellStateChangeEventArgs cellStateChangeEventArgs = eventArgs as CellStateChangeEventArgs;
                if (cellStateChangeEventArgs != null)
                {
                    dr = connectionObject.GetDataReferenceForDSId(cellStateChangeEventArgs.DSId, cellStateChangeEventArgs.CellType);
                }
            }
            return dr;
        }

        private DataReference GetDataReferenceForDSIdAndCellType(int DSId, WB2CellType cellType)
        {
            DataReference dr = null;
            if (connectionObject != null)
            {
                dr = connectionObject.GetDataReferenceForDSId(DSId, cellType);
            }
            return dr;
        }

        private DataReference GetModelReference()
        {
            return connectionObject.GetModelReference(connectionObject.CallbackContext);
        }

        /// <summary>
        /// A null reference counts as not up to date.
        /// </summary>
        private bool CellAlreadyUpToDate(DataReference dr)
        {
            if (dr != null)
            {
                if (StateHelper.GetCellState(connectionObject.CallbackContext, dr.Container) == Melmedex.ProjectSchematic.State.UpToDate)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sets InAsynchronousEventHandler on the connection for the life of an asynchronous
        /// handler. It is a plain flag rather than a count, and it is cleared only by an explicit
        /// Dispose.
        /// </summary>
        private class AsynchronousEventHandlerTrackingHelper : IDisposable
        {
            private readonly SimulationConnection connection;
            private bool disposed;

            public AsynchronousEventHandlerTrackingHelper(SimulationConnection connection)
            {
                this.connection = connection;
                this.connection.InAsynchronousEventHandler = true;
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            private void Dispose(bool disposing)
            {
                if (disposing && !this.disposed)
                {
                    this.connection.InAsynchronousEventHandler = false;
                }
                this.disposed = true;
            }
        }

        public void OnDisableStoppableOperation(object sender, EventArgs eventArgs)
        {
            RemotingEventHelper.FrameworkAsynchronousEvent(this.connectionObject, connection => new AsynchronousEventHandlerTrackingHelper(connection), () =>
            {
                this.connectionObject.FireDisableStoppableAction();
            });
        }

        public void OnEnableStoppableOperation(object sender, EventArgs eventArgs)
        {
            RemotingEventHelper.FrameworkAsynchronousEvent(this.connectionObject, connection => new AsynchronousEventHandlerTrackingHelper(connection), () =>
            {
                this.connectionObject.FireEnableStoppableAction();
            });
        }
    }
}
