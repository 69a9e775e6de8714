/*
 * Turns remote events from the Mechanical editor, reached through the SimulationConnection set by
 * ChangeConnectionObject, into project work: cell state changes, parameter updates, saves,
 * backups, system creation, refreshes and job tracking. Most handlers wrap their work in a
 * delegate and pass it to RemotingEventHelper, either synchronously or asynchronously with a
 * factory that flags the connection as inside an asynchronous handler. Cell state events pass two
 * shared gates: a stack of blocked event-type lists pushed by BlockCellStateEventsHelper, and a
 * counted queue that holds events while any CacheCellStateEventsHelper lives and is replayed once
 * the last is disposed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Threading;
using Melmedex.Addins.Infrastructure.Remoting;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.Events;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.Scripting;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Persistence.Commands;
using Melmedex.Core.Units;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.Update;
using Melmedex.ParameterManager.Queries;
using Melmedex.Addins.Infrastructure.Xml;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melviren.Simulation.RemoteItf;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.UI.Workspaces;
using Melmedex.Utilities.Collections;
using Melmedex.UI.Toolkit;
using EventArgs = System.EventArgs;
using Melmedex.Utilities;
using Melmedex.UI;
using Melmedex.UI.Standard;
using System.Reflection;
using TemplatesLoader = Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;
using Melmedex.JobManager;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Provides handlers for remote events sent from the Mechanical add-in.
    /// </summary>
    /// <remarks>By not implementing EndOfShareIObject(), we retain
    /// a communication channel used for firing remote events that have no arguments.</remarks>
    public class SimulationEventHandlers : MarshalByRefObject, ISimulationEventHandlers, ISimulationStateEngineEventHandlers, ISimulationParameterEventHandlers, IDisposable
    {
        /// <summary>
        /// The name of the workpage on which the Mechanical-specific widgets reside.
        /// </summary>
        internal const string SimulationWorkpage = "SimulationWorkpage";

        #region Data members

        /// <summary>
        /// Assigned by the modelling workspace once the Mechanical add-in has been launched.
        /// </summary>
        private Melmedex.Simulation.Core.DataModel.SimulationConnection connectionObject;

        /// <summary>
        /// Re-entrancy guard for OnFileSaveProject. It is raised while a save started by that
        /// handler is running, so a second save event that arrives in the meantime returns at once
        /// instead of starting another save.
        /// </summary>
        private bool inFileSaveProject = false;

        /// <summary>
        /// Number of live CacheCellStateEventsHelper instances for this model. While it is above
        /// zero the cell state handlers put events into _cachedCellStateEvents instead of applying
        /// them. It is read and changed only under _cachedCellStateEventsLock.
        /// </summary>
        private int _cacheCellStateEventsReferenceCount;
        /// <summary>
        /// FIFO of deferred cell state changes. Each entry pairs the StateHelper method to call
        /// with the original event arguments, so the DS id and cell type are turned into a data
        /// reference only when the entry is replayed, not when the event arrived.
        /// </summary>
        private Queue<CachedCellStateChange> _cachedCellStateEvents;
        /// <summary>
        /// Guards both the cache count and the queue. The cell state handlers hold it for their
        /// whole decide-and-apply step, so an event can never be half applied while
        /// ProcessCachedCellStateEvents replays the queue on another thread.
        /// </summary>
        private object _cachedCellStateEventsLock;

        /// <summary>
        /// Each live BlockCellStateEventsHelper pushes one list of event types here and pops one on
        /// disposal. An event type counts as blocked when it appears in any list on the stack, not
        /// only in the top one.
        /// </summary>
        private readonly Stack<IList<CellStateEventType>> _cellStateEventTypesToBlock;
        private readonly object _blockCellStateEventsLock;

        /// <summary>
        /// Counts live ParameterValueChangeHelper instances. Its positive or zero state is read
        /// through _isParameterValueChanging and forwarded to every StateHelper call the cell
        /// handlers make directly.
        /// </summary>
        private int _isParameterValueChangeReferenceCount;
        /// <summary>
        /// Container set handed in by the most recently constructed ParameterValueChangeHelper. It
        /// is passed to StateHelper alongside the parameter flag and reset to null when any such
        /// helper is disposed.
        /// </summary>
        private Set<DataContainerReference> _containersWhereChangingParametersLive;
        private object _isParameterValueChangeLock;

        /// <summary>
        /// Counts live PhysicsValueChangeHelper instances. While it is above zero,
        /// OnPhysicsTypeModified discards incoming physics type events.
        /// </summary>
        private int _isPhysicsValueChangeReferenceCount;
        private object _isPhysicsValueChangeLock;

        /// <summary>
        /// Dispatches the work of the ACLE checked-out and checked-in handlers, which do not use
        /// RemotingEventHelper; it is disposed only on the explicit Dispose path.
        /// </summary>
        private RemotingAsynchronousFifoEventHelper _fifoHelper;

        /// <summary>
        /// Set on both the explicit and the finalizer path, so a repeated Dispose call does not
        /// dispose _fifoHelper a second time.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// True while at least one parameter value change is in progress.
        /// </summary>
        private bool _isParameterValueChanging
        {
            // Reports true whenever the count is positive, so nested helpers keep the flag raised
            // until the last of them is disposed.
            get
            {
                lock (_isParameterValueChangeLock)
                {
                    return _isParameterValueChangeReferenceCount > 0;
                }
            }
            // Assigning true increments the count and assigning false decrements it, never below
            // zero. Example: two nested helpers assign true twice, giving 2; the first disposal
            // leaves 1 and the getter still returns true; the second brings it to 0. A further
            // false at 0 is ignored.
            set
            {
                lock (_isParameterValueChangeLock)
                {
                    if (value)
                    {
                        _isParameterValueChangeReferenceCount++;
                    }
                    else if (_isParameterValueChangeReferenceCount > 0)
                    {
                        _isParameterValueChangeReferenceCount--;
                    }
                }
            }
        }

        /// <summary>
        /// True while at least one physics value change is in progress.
        /// </summary>
        private bool _isPhysicsValueChanging
        {
            get
            {
                lock (_isPhysicsValueChangeLock)
                {
                    return _isPhysicsValueChangeReferenceCount > 0;
                }
            }
            // Same counting rule as the parameter flag: true adds one, false removes one but stops
            // at zero, so one PhysicsValueChangeHelper disposed early cannot hide another still
            // alive.
            set
            {
                lock (_isPhysicsValueChangeLock)
                {
                    if (value)
                    {
                        _isPhysicsValueChangeReferenceCount++;
                    }
                    else if (_isPhysicsValueChangeReferenceCount > 0)
                    {
                        _isPhysicsValueChangeReferenceCount--;
                    }
                }
            }
        }
        #endregion

        #region Construction and disposal
        /// <summary>
        /// Creates every lock, the empty queue and stack, and zeroed counters. connectionObject
        /// stays null until ChangeConnectionObject is called; until then the private lookup helpers
        /// below return null or an empty list.
        /// </summary>
        public SimulationEventHandlers()
        {
            _disposed = false;
            _cachedCellStateEventsLock = new object();
            _cachedCellStateEvents = new Queue<CachedCellStateChange>();
            _cacheCellStateEventsReferenceCount = 0;
            _cellStateEventTypesToBlock = new Stack<IList<CellStateEventType>>();
            _blockCellStateEventsLock = new object();
            _isParameterValueChangeLock = new object();
            _isParameterValueChangeReferenceCount = 0;
            _isPhysicsValueChangeLock = new object();
            _isPhysicsValueChangeReferenceCount = 0;
            _fifoHelper = new RemotingAsynchronousFifoEventHelper();
        }

        /// <summary>
        /// Finalizer path: calls Dispose(false), which leaves _fifoHelper alone because that
        /// managed object may already have been finalized.
        /// </summary>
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
        /// Disposes _fifoHelper only when called from Dispose(); the _disposed check makes any
        /// further call a no-op.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _fifoHelper.Dispose();
                }
            }
            _disposed = true;
        }
        #endregion

        #region Methods for modifying data members
        /// <summary>
        /// Replaces the connection used by every handler. The handler delegates read this field
        /// when they run, so delegates not yet executed also see the new connection.
        /// </summary>
        internal void ChangeConnectionObject(Melmedex.Simulation.Core.DataModel.SimulationConnection newConnectionObject)
        {
            this.connectionObject = newConnectionObject;
        }
        #endregion



        #region Helper methods for changing handler state

        /// <summary>
        /// Turn entity state synchronization on and off.
        /// </summary>
        /// <param name="modelContainer">Container reference for the Workbench model.</param>
        /// <param name="eventsSynchronous">Turn synchronization on (true) or off (false).</param>
        private void SetAllStateEventsSynchronous(IFullContext context, DataContainerReference modelContainer,
            bool eventsSynchronous)
        {
            // Looks for a SimulationConnection entity in the model container. The editor is told
            // to switch only when that entity exists and the connection reports the editor as
            // running; otherwise the call has no effect.
            DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
            DataReference connectionsEntity = dataSourceHelper.GetEntity(modelContainer,
                "SimulationConnection", null);

            if (connectionsEntity != null)
            {
                if (this.connectionObject.IsRunning())
                {
                    connectionObject.MechanicalApplicationApi.SetAllStateEventsSynchronous(eventsSynchronous);
                }
            }
        }

        /// <summary>
        /// Determines whether cell state events of the given type are currently blocked.
        /// </summary>
        /// <param name="eventTypeToCheck">The type of the cell state event.</param>
        /// <param name="forceBlockingOfModificationEvents">Also block modification and attention required events.</param>
        public bool ShouldBlockCellStateEvents(CellStateEventType eventTypeToCheck, bool forceBlockingOfModificationEvents)
        {
            // The lock is held only while scanning the stack; the forced rule further down needs
            // no shared state.
            lock (_blockCellStateEventsLock)
            {
                // Every pushed list is checked, so an outer blocker keeps working while an inner
                // one with a different list is alive. Example: outer pushes {Modified}, inner
                // pushes {Solving}; a Modified event still returns true.
                foreach (IList<CellStateEventType> eventTypesToBlock in _cellStateEventTypesToBlock)
                {
                    if (eventTypesToBlock.Contains(eventTypeToCheck))
                    {
                        return true;
                    }
                }
            }

            // Independently of the stack, the caller may force Modified and AttentionRequired to
            // count as blocked; every handler in this class passes false here.
            if (forceBlockingOfModificationEvents)
            {
                if (eventTypeToCheck == CellStateEventType.Modified || eventTypeToCheck == CellStateEventType.AttentionRequired)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The kinds of cell state event a blocker can filter. The handlers in this class check
        /// Modified (also used for state-agnostic database changes), OutputsGenerated,
        /// AttentionRequired and SolvedRemotelyAwaitingDownload.
        /// </summary>
        public enum CellStateEventType
        {
            AttentionRequired,
            Modified,
            OutputsGenerated,
            Solving,
            SolvedRemotelyAwaitingDownload

        }

        /// <summary>
        /// While alive, makes the cell state handlers of this model's SimulationEventHandlers queue
        /// events instead of applying them; disposing the last live instance replays the queue.
        /// Disposing it through a using block restores the count even when the enclosed work
        /// throws.
        /// </summary>
        public class CacheCellStateEventsHelper : IDisposable
        {
            private bool _disposed = true;
            /// <summary>
            /// Only the container is kept, so Dispose can look up the same handlers again through
            /// Addin.GetSimulationEventHandlers.
            /// </summary>
            private DataContainerReference _modelContainer;

            public CacheCellStateEventsHelper(Melmedex.Core.Commands.IFullContext context, DataReference modelRef)
            {
                _disposed = false;
                this._modelContainer = modelRef.Container;
                // Handlers are looked up per model container and may be null, in which case
                // nothing is counted. The increment is taken under the same lock the handlers use
                // when deciding to cache.
                SimulationEventHandlers eventHandlers = Addin.GetSimulationEventHandlers(_modelContainer);
                if (eventHandlers != null)
                {
                    lock(eventHandlers._cachedCellStateEventsLock)
                    {
                        eventHandlers._cacheCellStateEventsReferenceCount++;
                    }
                }
            }

            /// <summary>
            /// Dispose finalizer. To make sure that resources are freed when the cell state event cache
            /// has out of scope and garbage collection happens.
            /// This method should not reference managed objects that are assumed to still exist during
            /// the finalizer.
            /// </summary>
            ~CacheCellStateEventsHelper()
            {
                Dispose(false);
            }

            /// <summary>
            /// Dispose the cell state event cache deterministically.
            /// Implements IDisposable, which is the recommended way, since it makes
            /// the code that uses this class independent from the internals of this class.
            /// </summary>
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Dispose the cell state event cache
            /// </summary>
            /// <param name="disposing">
            /// Indicates whether this method was called by the public
            /// Dispose() method.
            ///
            /// This parameter is true when called by the public
            /// Dispose() method and it is false when called by the
            /// finalizer, and in this case the managed code is no longer
            /// valid.
            /// </param>
            private void Dispose(bool disposing)
            {
                // Runs once. The finalizer path (disposing false) does not touch the handlers, so
                // the count is released only by an explicit Dispose.
                if (!_disposed)
                {
                    if (disposing)
                    {
                        SimulationEventHandlers eventHandlers = Addin.GetSimulationEventHandlers(_modelContainer);

                        if (eventHandlers != null)
                        {
                            lock (eventHandlers._cachedCellStateEventsLock)
                            {
                                // Decrement under the lock, then replay once the count reaches
                                // zero. Example: two nested helpers raise the count to 2; the
                                // inner Dispose leaves 1 and nothing is replayed; the outer
                                // Dispose reaches 0 and the queued events are applied in arrival
                                // order.
                                eventHandlers._cacheCellStateEventsReferenceCount--;
                            }

                            if (eventHandlers._cacheCellStateEventsReferenceCount == 0)
                            {
                                eventHandlers.ProcessCachedCellStateEvents();
                            }
                        }
                    }
                    // No unmanaged to Release.
                }
                _disposed = true;
            }
        }

        /// <summary>
        /// Base for scoped helpers: construction switches the editor's state events to synchronous
        /// for this model, and Dispose switches them back and then lets the subclass undo its own
        /// change through DisableSpecialBehavior.
        /// </summary>
        public abstract class CellStateEventsHelper : IDisposable
        {
            protected Melmedex.Core.Commands.IFullContext _context = null;
            protected SimulationEventHandlers _eventHandlers = null;
            private bool _disposed = true;

            public CellStateEventsHelper(Melmedex.Core.Commands.IFullContext context, SimulationEventHandlers eventHandlers)
            {
                _disposed = false;
                _context = context;
                _eventHandlers = eventHandlers;
                if (_eventHandlers != null)
                {
                    // The model reference comes from the handlers' connection; without a
                    // connection or model the synchronous switch is skipped, but derived
                    // constructors still apply their own behaviour afterwards.
                    DataReference modelReference = _eventHandlers.GetModelReference();

                    if (modelReference != null)
                    {
                        // Turn on synchronous state synchronization.  Note that in our
                        // current synchronization architecture, enabling synchronous state
                        // synchronization actually helps state result in State Agnostic events.

                        _eventHandlers.SetAllStateEventsSynchronous(_context, modelReference.Container, true);
                    }

                }
            }
            
            /// <summary>
            /// Dispose the cell state event event blocker deterministically.
            /// Implements IDisposable, which is the recommended way, since it makes
            /// the code that uses this class independent from the internals of this class.
            /// </summary>
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Dispose the cell state event blocker
            /// </summary>
            /// <param name="disposing">
            /// Indicates whether this method was called by the public
            /// Dispose() method.
            ///
            /// This parameter is true when called by the public
            /// Dispose() method and it is false when called by the
            /// finalizer, and in this case the managed code is no longer
            /// valid.
            /// </param>
            protected virtual void Dispose(bool disposing)
            {
                // Undo order is fixed: synchronous events are turned off first, then
                // DisableSpecialBehavior runs. The subclass hook runs only on explicit disposal
                // and only when handlers were supplied; any later call does nothing.
                if (!_disposed)
                {
                    if (disposing)
                    {
                        if (_eventHandlers != null)
                        {
                            DataReference modelReference = _eventHandlers.GetModelReference();

                            if (modelReference != null)
                            {
                                // Turn off synchronous state synchronization.  Note that in our
                                // current synchronization architecture, enabling synchronous state
                                // synchronization actually helps state result in State Agnostic events.

                                _eventHandlers.SetAllStateEventsSynchronous(_context, modelReference.Container, false);
                            }
                            DisableSpecialBehavior();
                        }
                    }
                }
                _disposed = true;
            }

            /// <summary>
            /// Called once from Dispose(true) to remove whatever the derived constructor added to
            /// the shared handler state.
            /// </summary>
            protected abstract void DisableSpecialBehavior();
        }

        public class BlockCellStateEventsHelper : CellStateEventsHelper
        {
            /// <summary>
            /// Default set blocks AttentionRequired, Modified and OutputsGenerated; Solving and
            /// SolvedRemotelyAwaitingDownload still get through. This constructor reads
            /// _eventHandlers directly, so eventHandlers must not be null.
            /// </summary>
            public BlockCellStateEventsHelper(Melmedex.Core.Commands.IFullContext context, SimulationEventHandlers eventHandlers)
                : base(context, eventHandlers)
            {
                lock (_eventHandlers._blockCellStateEventsLock)
                {
                    _eventHandlers._cellStateEventTypesToBlock.Push(
                        ListOperations.Create<CellStateEventType>(CellStateEventType.AttentionRequired,
                            CellStateEventType.Modified,
                            CellStateEventType.OutputsGenerated));
                }
            }

            /// <summary>
            /// Blocks exactly the given list. The list object itself is pushed, so the caller
            /// changing that list later changes what is blocked while this helper lives.
            /// </summary>
            public BlockCellStateEventsHelper(Melmedex.Core.Commands.IFullContext context, SimulationEventHandlers eventHandlers,
                IList<CellStateEventType> eventTypeToBlock)
                : base(context, eventHandlers)
            {
                lock (_eventHandlers._blockCellStateEventsLock)
                {
                    _eventHandlers._cellStateEventTypesToBlock.Push(eventTypeToBlock);
                }
            }

            /// <summary>
            /// Pops the top list, which is this instance's only when blockers are disposed in
            /// reverse order of creation; an empty stack is left untouched.
            /// </summary>
            protected override void DisableSpecialBehavior()
            {
                lock (_eventHandlers._blockCellStateEventsLock)
                {
                    if (_eventHandlers._cellStateEventTypesToBlock.Count > 0)
                    {
                        _eventHandlers._cellStateEventTypesToBlock.Pop();
                    }
                }
            }
        }

        public class ParameterValueChangeHelper : CellStateEventsHelper
        {
            private Set<DataContainerReference> containersWhereChangingParametersLive;

            /// <summary>
            /// The handlers are looked up from the model's container and then used directly, so the
            /// model must have registered handlers or construction throws.
            /// </summary>
            public ParameterValueChangeHelper(IFullContext context, DataReference modelRef, Set<DataContainerReference> containersWhereChangingParametersLive)
                : base(context, Addin.GetSimulationEventHandlers(modelRef.Container))
            {
                this.containersWhereChangingParametersLive = containersWhereChangingParametersLive;

                _eventHandlers._isParameterValueChanging = true;
                // The field holds a single set: this helper's set replaces any earlier helper's,
                // and disposing any helper sets it to null even while the counter is still
                // positive.
                _eventHandlers._containersWhereChangingParametersLive = this.containersWhereChangingParametersLive;
            }

            protected override void DisableSpecialBehavior()
            {
                // Lowers the counter by one and clears the container set; the flag stays true
                // while other parameter helpers remain alive.
                _eventHandlers._isParameterValueChanging = false;
                _eventHandlers._containersWhereChangingParametersLive = null;
            }
        }

        public class PhysicsValueChangeHelper : CellStateEventsHelper
        {
            public PhysicsValueChangeHelper(IFullContext context, DataContainerReference modelRef)
                : base(context, Addin.GetSimulationEventHandlers(modelRef))
            {
                // Raised for the helper's lifetime; OnPhysicsTypeModified checks it first and
                // discards its event while it is true.
                _eventHandlers._isPhysicsValueChanging = true;
            }

            protected override void DisableSpecialBehavior()
            {
                _eventHandlers._isPhysicsValueChanging = false;
            }
        }
        #endregion

        #region Shareable interface methods
        /// <summary>
        /// Returning null gives this MarshalByRefObject an infinite remoting lease, so the remote
        /// proxy used by the editor does not expire.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
        #endregion

        #region State tracking method

        public void OnAfterSave(object obj, EventArgs args)
        {
        }


       
        #endregion


        private delegate void ActivateEDADelegate();
        private delegate void ActivateParameterSummaryViewDelegate();

        /// <summary>
        /// A wrapper for the variables that are needed for CacheCellStateEvents so it can cache events
        /// </summary>
        private struct CachedCellStateChange
        {
            /// <summary>
            /// StateHelper method to invoke at replay time.
            /// </summary>
            public readonly CellStateChanged cellStateChangedMethod;
            /// <summary>
            /// Kept as the raw event arguments; they are cast to CellStateChangeEventArgs only at
            /// replay.
            /// </summary>
            public readonly EventArgs eventArgs;

            public CachedCellStateChange(CellStateChanged cellStateChangedMethod, EventArgs eventArgs)
            {
                this.cellStateChangedMethod = cellStateChangedMethod;
                this.eventArgs = eventArgs;
            }

            /// <summary>
            /// Signature shared by StateHelper.SetCellModified, SetCellOutputsGenerated,
            /// SetCellAttentionRequired and SetCellSolvedRemotelyAwaitingDownload, which the
            /// handlers store as method groups.
            /// </summary>
            public delegate void CellStateChanged(IFullContext context, DataReference dr, CellStateChangeEventArgs stateChangeArgs, bool iParameterReferenceChange, Set<DataContainerReference> containersWhereChangedParametersLive);
        }

        /// <summary>
        /// Replays queued cell state changes, normally when the cache count reaches zero. Each
        /// change receives the connection's callback context, false for the parameter flag and null
        /// for the container set, whatever was active when it was queued.
        /// </summary>
        public void ProcessCachedCellStateEvents()
        {
            lock (_cachedCellStateEventsLock)
            {
                // Counts down from the size at entry, so each entry present at the start is
                // examined once and entries put back at the tail are not revisited in the same
                // pass. Example: 3 queued, one unresolved: three iterations, and the queue ends
                // holding that one entry.
                for (int i = _cachedCellStateEvents.Count; i > 0; i--)
                {
                    CachedCellStateChange cellStateChange = _cachedCellStateEvents.Dequeue();
                    // Resolves the DS id and cell type now rather than when the event arrived; the
                    // resolver casts the args, which the caching handlers always queue as
                    // received.
                    DataReference dr = GetDataReferenceForDSIdAndCellType(cellStateChange.eventArgs);

                    if (dr != null)
                    {
                        CellStateChangeEventArgs stateChangeArgs = (CellStateChangeEventArgs)cellStateChange.eventArgs;
                        cellStateChange.cellStateChangedMethod(connectionObject.CallbackContext, dr, stateChangeArgs, false, null);
                    }
                    else
                    {
                        // if dr is null (perhaps because a design point has been deleted but its
                        // event was still in the cache, we should push the events back onto
                        // the cache for possible later processing
                        _cachedCellStateEvents.Enqueue(cellStateChange);
                    }
                }
            }
        }

        #region event handlers

        #region Geometry events
        /// <summary>
        /// A cell in Simulation has been modified and needs to be updated.
        /// </summary>
        /// <param name="sender">
        /// The object that fired the event.
        /// </param>
        /// <param name="eventArgs">
        /// The cell state change event argument.
        /// </param>


        public void OnCellModified(object sender, EventArgs eventArgs)
        {
            // The block check runs when the delegate executes, so a blocker created after the
            // event arrived but before the delegate runs still suppresses it.
            FrameworkEventHandler asyncHandler = delegate()
            {
                if (!ShouldBlockCellStateEvents(CellStateEventType.Modified, false))
                {
                    lock (_cachedCellStateEventsLock)
                    {
                        // Reference resolution and tracing happen under the cache lock so the
                        // caching decision below and the direct call see one consistent cache
                        // state.
                        DataReference dataReference = null;
                        dataReference = GetDataReferenceForDSIdAndCellType(eventArgs);
                        if (dataReference == null)
                        {
                            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info,
                                "Event: cell modified - dr is null");
                        }
                        else
                        {
                            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info,
                                "Event: cell modified Reference = " + dataReference.Name +
                                " container = " + dataReference.Container.Name);
                        }
                        // Caching does not depend on the reference: an event is queued even when
                        // its reference cannot be resolved yet, whereas the direct path below
                        // drops an unresolved event after tracing it.
                        if (ShouldCacheCellStateEvents())
                        {
                            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info,
                                "--Caching event");
                            _cachedCellStateEvents.Enqueue(new CachedCellStateChange(StateHelper.SetCellModified, eventArgs));
                        }
                        else
                        {
                            if (dataReference != null)
                            {
                                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info,
                                    "--Calling StateHelper.SetCellModified");
                                CellStateChangeEventArgs stateChangeArgs = eventArgs as CellStateChangeEventArgs;
                                // The parameter flag and container set are read at this moment and
                                // forwarded, letting StateHelper treat a change caused by a
                                // parameter update differently from other changes.
                                Melmedex.Simulation.Core.StateHelper.SetCellModified(connectionObject.CallbackContext, dataReference, stateChangeArgs, this._isParameterValueChanging, this._containersWhereChangingParametersLive);
                            }
                        }
                    }
                }
            };

            // Passes the delegate with a factory that creates an
            // AsynchronousEventHandlerTrackingHelper for the connection; that helper raises
            // InAsynchronousEventHandler on creation and clears it on disposal.
            RemotingEventHelper.FrameworkAsynchronousEvent(connectionObject, x => new AsynchronousEventHandlerTrackingHelper(x), asyncHandler);
        }

        /// <summary>
        /// Snapshot of the cache count taken under the lock. The handlers call this while already
        /// holding the same lock, which is allowed because a C# lock is re-entrant on the same
        /// thread.
        /// </summary>
        private bool ShouldCacheCellStateEvents()
        {
            bool shouldCacheCellStateEvents = false;
            lock (_cachedCellStateEventsLock)
            {
                shouldCacheCellStateEvents = (_cacheCellStateEventsReferenceCount > 0);
            }
            return shouldCacheCellStateEvents;
        }

        /// <summary>
        /// Simulation has generated the outputs of a cell.
        /// </summary>
        /// <param name="sender">
        /// The object that fired the event.
        /// </param>
        /// <param name="eventArgs">
        /// The cell state change event argument.
        /// </param>
        public void OnCellOutputsGenerated(object sender, EventArgs eventArgs)
        {
            FrameworkEventHandler asyncHandler = delegate()
            {
                if (!ShouldBlockCellStateEvents(CellStateEventType.OutputsGenerated, false))
                {
                    lock (_cachedCellStateEventsLock)
                    {
                        DataReference dataReference = null;
                        dataReference = GetDataReferenceForDSIdAndCellType(eventArgs);
                        if (dataReference == null)
                        {
                            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info,
                                "Event: cell attention required - dr is null");
                        }
                        else
                        {
                            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info,
                                "Event: cell attention required Reference = " + dataReference.Name +
                                " container = " + dataReference.Container.Name);
                        }
                        // Unlike the other cell handlers, outputs-generated events are dropped
                        // when the cell's state is already NoChange. An unresolved reference is
                        // never treated as up to date, so such an event still reaches the caching
                        // step.
                        if (!CellAlreadyUpToDate(dataReference))
                        {
                            if (ShouldCacheCellStateEvents())
                            {
                                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info,
                                    "--Caching event");
                                _cachedCellStateEvents.Enqueue(
                                   new CachedCellStateChange(StateHelper.SetCellOutputsGenerated, eventArgs));
                            }
                            else
                            {
                                if (dataReference != null)
                                {
                                    AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info,
                                        "--Calling StateHelper.SetCellOutputsGenerated");
                                    CellStateChangeEventArgs stateChangeArgs = eventArgs as CellStateChangeEventArgs;
                                    // Same forwarding of parameter state as in OnCellModified,
                                    // with SetCellOutputsGenerated as the state change.
                                    Melmedex.Simulation.Core.StateHelper.SetCellOutputsGenerated(connectionObject.CallbackContext, dataReference, stateChangeArgs, this._isParameterValueChanging, this._containersWhereChangingParametersLive);
                                }
                            }
                        }
                    }
                }
            };

            RemotingEventHelper.FrameworkAsynchronousEvent(connectionObject, x => new AsynchronousEventHandlerTrackingHelper(x), asyncHandler);
        }

        /// <summary>
        /// Simulation encountered an issue that may require user input.
        /// </summary>
        /// <param name="sender">
        /// The object that fired the event.
        /// </param>
        /// <param name="eventArgs">
        /// The cell state change event argument.
        /// </param>
        public void OnCellAttentionRequired(object sender, EventArgs eventArgs)
        {
            FrameworkEventHandler asyncHandler = delegate()
            {
                // Mirrors OnCellModified, with AttentionRequired as the block type and
                // SetCellAttentionRequired as the stored or called method.
                if (!ShouldBlockCellStateEvents(CellStateEventType.AttentionRequired, false))
                {
                    lock (_cachedCellStateEventsLock)
                    {
                        DataReference dataReference = null;
                        dataReference = GetDataReferenceForDSIdAndCellType(eventArgs);
                        if (dataReference == null)
                        {
                            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info,
                                "Event: cell outputs generated - dr is null");
                        }
                        else
                        {
                            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info,
                                "Event: cell outputs generated Reference = " + dataReference.Name +
                                " container = " + dataReference.Container.Name);
                        }
                        if (ShouldCacheCellStateEvents())
                        {
                            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info,
                                "--Caching event");
                            _cachedCellStateEvents.Enqueue(new CachedCellStateChange(StateHelper.SetCellAttentionRequired, eventArgs));
                        }
                        else
                        {
                            if (dataReference != null)
                            {
                                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info,
                                    "--Calling StateHelper.OnCellAttentionRequired");
                                CellStateChangeEventArgs stateChangeArgs = eventArgs as CellStateChangeEventArgs;
                                Melmedex.Simulation.Core.StateHelper.SetCellAttentionRequired(connectionObject.CallbackContext, dataReference, stateChangeArgs, this._isParameterValueChanging, this._containersWhereChangingParametersLive);
                            }
                        }
                    }
                }
            };

            RemotingEventHelper.FrameworkAsynchronousEvent(connectionObject, x => new AsynchronousEventHandlerTrackingHelper(x), asyncHandler);
        }


        /// <summary>
        /// Simulation issues this event when an unknown change to the componnet's database occurs.
        /// </summary>
        /// <param name="sender">
        /// The object that fired the event.
        /// </param>
        /// <param name="args">
        /// A null event argument.
        /// </param>
        public void OnStateAgnosticDatabaseChange(object sender, EventArgs args)
        {
            FrameworkEventHandler asyncHandler = delegate()
            {
                // State-agnostic changes use the Modified block type, so any blocker covering
                // Modified also suppresses them. They are never cached and affect only the model
                // container as a whole.
                if (!ShouldBlockCellStateEvents(CellStateEventType.Modified, false))
                {
                    DataReference modelRef = GetModelReference();
                    if (modelRef != null)
                    {
                        // Workbench currently sets this container to be modified any time anything happens
                        // (including a save) in child containers such as the Simulation, Mesh, and the Setup.
                        // So, really, all that happens here is that the label on Model turns red.  Eventually,
                        // we want to only mark the container modified if, for instance, we side receive an
                        // indication that materials were actually changed in the Engineering Data sub-container
                        // AND thus may be different in the Simulation environment.
                        StateSignaling.SignalModified(connectionObject.CallbackContext, modelRef.Container, SpecUsage.State);
                    }
                }
            };

            RemotingEventHelper.FrameworkAsynchronousEvent(connectionObject, x => new AsynchronousEventHandlerTrackingHelper(x), asyncHandler);
        }

        /// <summary>
        /// A cell in Simulation has been solved remotely and its results await download.
        /// </summary>
        /// <param name="sender">
        /// The object that fired the event.
        /// </param>
        /// <param name="eventArgs">
        /// The cell state change event argument.
        /// </param>
        public void OnCellSolvedRemotelyAwaitingDownload(object sender, EventArgs eventArgs)
        {
            FrameworkEventHandler asyncHandler = delegate()
            {
                // Only blockers that list this type explicitly suppress it; the default
                // BlockCellStateEventsHelper set does not include it.
                if (!ShouldBlockCellStateEvents(CellStateEventType.SolvedRemotelyAwaitingDownload, false))
                {
                    lock (_cachedCellStateEventsLock)
                    {
                        DataReference dataReference = null;
                        dataReference = GetDataReferenceForDSIdAndCellType(eventArgs);
                        if (dataReference == null)
                        {
                            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info,
                                "Event: cell solving - dr is null");
                        }
                        else
                        {
                            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info,
                                "Event: cell solving Reference = " + dataReference.Name +
                                " container = " + dataReference.Container.Name);
                        }
                        if (ShouldCacheCellStateEvents())
                        {
                            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info,
                                "--Caching event");
                            _cachedCellStateEvents.Enqueue(new CachedCellStateChange(StateHelper.SetCellSolvedRemotelyAwaitingDownload, eventArgs));
                        }
                        else
                        {
                            if (dataReference != null)
                            {
                                CellStateChangeEventArgs stateChangeArgs = eventArgs as CellStateChangeEventArgs;
                                // No up-to-date check is made here, unlike the outputs-generated
                                // handler, so this change is applied even to a cell in the
                                // NoChange state.
                                Melmedex.Simulation.Core.StateHelper.SetCellSolvedRemotelyAwaitingDownload(connectionObject.CallbackContext, dataReference, stateChangeArgs, this._isParameterValueChanging, this._containersWhereChangingParametersLive);
                            }
                        }
                    }
                }

            };

            RemotingEventHelper.FrameworkAsynchronousEvent(connectionObject, x => new AsynchronousEventHandlerTrackingHelper(x), asyncHandler);
        }
        #endregion

        #region Parameters events
        public void OnCreateParameter(object sender, EventArgs args)
        {
            FrameworkEventHandler asyncHandler = delegate()
            {
                // The args are cast with as, and the fields read later assume the remote side
                // always sends CreateParameterArgs.
                CreateParameterArgs lCreateParameterArg = args as CreateParameterArgs;
                // While an export result is being collected, creation requests are appended to its
                // list instead of being applied now.
                if (Addin.StaticHelper._exportDBResult != null)
                {
                    Addin.StaticHelper._exportDBResult.ListCreateParameterArgs.Add(lCreateParameterArg);
                }
                else
                {
                    // Otherwise the parameter is created at once against the connection's data
                    // reference.
                    ParameterHelper.DoCreateParameter(connectionObject.CallbackContext, connectionObject.GetDataReference(),
                        lCreateParameterArg);
                }
            };


            RemotingEventHelper.FrameworkAsynchronousEvent(connectionObject, x => new AsynchronousEventHandlerTrackingHelper(x), asyncHandler);
        }

        public void OnOutputParameterChanged(object sender, EventArgs args)
        {
            FrameworkEventHandler asyncHandler = delegate()
            {
                CreateParameterArgs lCreateParameterArg = args as CreateParameterArgs;
                // A null unit is turned into an empty string before the command. Example: Value
                // 12.5 with Unit null is sent as 12.5 and "".
                if (String.IsNullOrEmpty(lCreateParameterArg.Unit))
                {
                    lCreateParameterArg.Unit = String.Empty;
                }
                Melmedex.Simulation.Core.Commands.Parameters.SetOutputParameter.InvokeAndWait(
                    connectionObject.CallbackContext, lCreateParameterArg.id, lCreateParameterArg.Value,
                    lCreateParameterArg.Unit, lCreateParameterArg.folderDSId, connectionObject.GetDataReference());
            };


            RemotingEventHelper.FrameworkAsynchronousEvent(connectionObject, x => new AsynchronousEventHandlerTrackingHelper(x), asyncHandler);
        }

        public void OnRemoveParameter(object sender, EventArgs args)
        {
            FrameworkEventHandler asyncHandler = delegate()
            {
                CreateParameterArgs lRemoveParameterArg = args as CreateParameterArgs;
                // Removal uses only the id from the args and the connection's data reference.
                RemoveParameter.InvokeAndWait(connectionObject.CallbackContext, lRemoveParameterArg.id, connectionObject.GetDataReference());
            };


            RemotingEventHelper.FrameworkAsynchronousEvent(connectionObject, x => new AsynchronousEventHandlerTrackingHelper(x), asyncHandler);
        }

        public void OnCADParameterValueChanged(object sender, EventArgs args)
        {
            FrameworkEventHandler asyncHandler = delegate()
            {
                CreateParameterArgs lCreateParameterArg = args as CreateParameterArgs;
                // CAD parameter changes carry only the id and value; no unit is passed, unlike
                // output parameters.
                Melmedex.Simulation.Core.Commands.Parameters.SetCADParameterInvoker.InvokeAndWait(
                    connectionObject.CallbackContext, lCreateParameterArg.id, lCreateParameterArg.Value, connectionObject.GetDataReference());
            };


            RemotingEventHelper.FrameworkAsynchronousEvent(connectionObject, x => new AsynchronousEventHandlerTrackingHelper(x), asyncHandler);
        }

        public void OnActivateParametersSummaryView(object sender, EventArgs args)
        {
            FrameworkEventHandler asyncHandler = delegate()
            {
                // The handler runs through the synchronous helper but only queues the
                // "ActivateParameterSummary" operation asynchronously, which then creates or
                // activates the Simulation workpage.
                connectionObject.CallbackContext.InvokeOperationAsync("ActivateParameterSummary", new Operation(ActivateParameterSummaryView));
            };


            RemotingEventHelper.FrameworkSynchronousEvent(asyncHandler);
        }


        #endregion

        #region Engineering Data events

        public void OnActivateEDAWorkspace(object sender, EventArgs args)
        {
            FrameworkEventHandler asyncHandler = delegate()
            {
                EngineeringDataOperationEventArgs engineeringDataArgs = args as EngineeringDataOperationEventArgs;

                string engineeringDataOperation = engineeringDataArgs.Operation;
                // Operations starting with "EditMaterial:" name a material: the 13-character
                // prefix is stripped and the container holding that material is searched for.
                // Example: "EditMaterial:Steel" searches for "Steel", while the full operation
                // string is still sent as SubOperation.
                if(engineeringDataOperation.StartsWith("EditMaterial:"))
                {
                    engineeringDataOperation = engineeringDataOperation.Substring(13);
                    DataContainerReference engineeringDataContainer = GetEngineeringDataContainerMatchingMaterialId(engineeringDataOperation);
                    // If no engineering data container holds the material, nothing is activated.
                    if (engineeringDataContainer != null)
                    {
                        ArgumentDictionary argumentsEdit = new ArgumentDictionary { { "Container", engineeringDataContainer }, { "SubOperation", engineeringDataArgs.Operation } };
                        connectionObject.CallbackContext.InvokeMethodAsync(engineeringDataContainer, "ActivateEDWorkspace", argumentsEdit);
                    }
                }
                else
                {
                    // Any other operation goes to the model's engineering data source container,
                    // which is null when no model reference exists.
                    DataContainerReference engineeringDataContainer = GetEngineeringDataContainer();
                    ArgumentDictionary arguments = new ArgumentDictionary { { "Container", engineeringDataContainer }, { "SubOperation", engineeringDataArgs.Operation } };
                    connectionObject.CallbackContext.InvokeMethodAsync(engineeringDataContainer, "ActivateEDWorkspace", arguments);
                }
            };

            RemotingEventHelper.FrameworkAsynchronousEvent(connectionObject, x => new AsynchronousEventHandlerTrackingHelper(x), asyncHandler);
        }

        public void OnAddCADMaterials(object obj, EventArgs args)
        {
            FrameworkEventHandler asyncHandler = delegate()
            {
                AddCADMaterialsEventArgs addCADMaterialsArgs = args as AddCADMaterialsEventArgs;

                // Container is passed as null; the Wait call keeps this handler running until the
                // CAD materials are loaded from the file named in the args.
                ArgumentDictionary arguments = new ArgumentDictionary { { "Source", addCADMaterialsArgs.FileName }, { "Container", null } };
                connectionObject.CallbackContext.InvokeAsync("EngData.LoadCADMaterials", arguments).Wait();
            };

            RemotingEventHelper.FrameworkAsynchronousEvent(connectionObject, x => new AsynchronousEventHandlerTrackingHelper(x), asyncHandler);
        }
        #endregion

        #region Model events


        public void OnModelAssemblyUpdateRigidTransforms(object sender, EventArgs args)
        {
            FrameworkEventHandler asyncHandler = delegate()
            {
                // Hard cast, so args of any other type make the handler throw. Each dictionary key
                // is an import source name; sources without an import options object are skipped.
                ModelAssemblyUpdateRigidTransformsEventArgs modelAssemblyChangeRTArgs = (ModelAssemblyUpdateRigidTransformsEventArgs) args;
                foreach (KeyValuePair<string, RigidTransform> pair in modelAssemblyChangeRTArgs.RigidTransforms)
                {
                    string sourceName = pair.Key;

                    DataReference simulationImportOptionsObject =
                        ProjectHierarchyHelpers.GetSimulationImportOptionsBySource(
                            connectionObject.CallbackContext, connectionObject.Container.ContainerReference, sourceName);

                    if (simulationImportOptionsObject != null)
                    {
                        RigidTransform rt = pair.Value;

                        //  Update the Commands Object properties and variables
                        string[] parameterStringArray = {
                            "RigidTransform.OriginX", "RigidTransform.OriginY", "RigidTransform.OriginZ",
                            "RigidTransform.ThetaXY", "RigidTransform.ThetaYZ", "RigidTransform.ThetaZX"
                        };
                        // Same order as the property names above: three translations in metres,
                        // then three rotations in degrees.
                        Quantity[] parameterValueArray = {
                            new Quantity(rt.Translation[0], "m"), new Quantity(rt.Translation[1], "m"), new Quantity(rt.Translation[2], "m"),
                            new Quantity(rt.Rotation[0], "degree"), new Quantity(rt.Rotation[1], "degree"), new Quantity(rt.Rotation[2], "degree")
                        };

                        // Update the Part Rigid Transforms - only when they change by an "inappropriate" amount.  Don't update if precision only in excess double precision.
                        for (int i = 0; i < parameterStringArray.Length; i++)
                        {
                            // Each incoming value is converted into the unit the stored property
                            // currently uses before comparing. Example: stored OriginX is 100 mm
                            // and the new translation is 0.1 m, which converts to 100 mm; the
                            // difference is 0 and no command is issued.
                            Quantity q = DataModelHelper.GetProperty<Quantity>(connectionObject.CallbackContext, simulationImportOptionsObject, parameterStringArray[i]);

                            parameterValueArray[i] = parameterValueArray[i].ConvertUnit(q.Unit);
                            // Only differences above 1e-15 in the stored unit write the property,
                            // so values equal up to double rounding issue no property command.
                            if (System.Math.Abs(parameterValueArray[i].Value - q.Value) > 1.0E-15)
                            {
                                SetEntityPropertyCommand.InvokeAndWait(connectionObject.CallbackContext, simulationImportOptionsObject, parameterStringArray[i], parameterValueArray[i]);
                            }
                        }

                        //SpaceClaimAssociated group copies rely on rotations
                        if (DataModelHelper.GetProperty<int>(connectionObject.CallbackContext, simulationImportOptionsObject, "NumberOfCopies") > 0 && DataModelHelper.GetProperty<bool>(connectionObject.CallbackContext, simulationImportOptionsObject, "RigidTransform.TransformOriginal") != rt.TransformOriginal)
                        {
                            // TransformOriginal is written only when the import has at least one
                            // copy and the stored flag differs from the incoming one.
                            SetEntityPropertyCommand.InvokeAndWait(connectionObject.CallbackContext, simulationImportOptionsObject, "RigidTransform.TransformOriginal", rt.TransformOriginal);
                        }
                    }
                }

                // After all transforms are applied, an alignment previews geometry for the
                // container and freeze-in-place refreshes the container's master component; any
                // other action does nothing more.
                if (modelAssemblyChangeRTArgs.AlignmentAction == ModelAssemblyAlignmentAction.Alignment)
                {
                    PreviewGeometryInvoker.InvokeAndWait(connectionObject.CallbackContext,
                        connectionObject.Container.ContainerReference);
                }
                else if (modelAssemblyChangeRTArgs.AlignmentAction == ModelAssemblyAlignmentAction.FreezeInPlace)
                {
                    RefreshComponentCommand.InvokeAndWait(connectionObject.CallbackContext, GetMasterComponentForContainerQuery.InvokeAndWait(connectionObject.CallbackContext,connectionObject.Container.ContainerReference));
                }
            };

            RemotingEventHelper.FrameworkAsynchronousEvent(connectionObject, x => new AsynchronousEventHandlerTrackingHelper(x), asyncHandler);
        }

        /// <summary>
        /// Runs directly inside a tracking helper rather than through RemotingEventHelper. Moves
        /// the editor's temporary database, and possibly its ".acmo" mesh file beside it, into the
        /// project: on the first save by registering new file references, later by replacing the
        /// files at the registered locations.
        /// </summary>
        public void OnTemporaryDatabaseSave(object sender, EventArgs args)
        {
            using (new AsynchronousEventHandlerTrackingHelper(connectionObject))
            {
                IFullContext context = connectionObject.CallbackContext;
                TemporaryDatabaseSaveArgs databaseSaveArgs = args as TemporaryDatabaseSaveArgs;

                // Uses the first MechanicalModel entity in the connection's container; its File
                // and MeshFile properties tell whether the files were registered before.
                DataReference mechanicalModel = ListOperations.First<DataReference>(ProjectSchematicHelper.GetDataReferencesByType(context,
                    connectionObject.GetDataReference().Container, "MechanicalModel"));

                DataReference sim = DataModelHelper.GetProperty<DataReference>(context, mechanicalModel, "File");
                DataReference mesh = DataModelHelper.GetProperty<DataReference>(context, mechanicalModel, "MeshFile");

                // Target path for a first registration; the mesh file reuses it with ".acmo"
                // appended.
                string fname = Addin.GetSimFileName(context, mechanicalModel, null);

                if (sim == null)
                {
                    DataReference dr = Addin.GetSimFileRef(context);

                    // The file must be moved before RegisterFileCommand so it exists at fname when
                    // registered; the new reference is then tied to the model container and stored
                    // in File, so later saves take the else branch.
                    File.Move(databaseSaveArgs.Filename, fname);

                    sim = RegisterFileCommand.InvokeAndWait(context, fname, null, dr);

                    AssociateFileWithContainerCommand.InvokeAndWait(context, sim,
                        mechanicalModel.Container);
                    DataModelHelper.SetProperty(context, mechanicalModel, "File", sim);
                }
                else
                {
                    string dest = DataModelHelper.GetProperty<string>(context, sim, "Location");

                    BackupMoveHelper backupHelper = new BackupMoveHelper(connectionObject.CallbackContext,
                        mechanicalModel.Container);
                    // The existing database is backed up before being deleted and replaced;
                    // File.Move throws when the destination exists, hence the explicit delete
                    // first.
                    backupHelper.BackupMechanicalDatabase();

                    if (File.Exists(dest))
                    {
                        File.Delete(dest);
                    }

                    File.Move(databaseSaveArgs.Filename, dest);
                }

                if (mesh == null)
                {
                    // No mesh file yet: one is registered only when a SimulationMeshProperties
                    // entity exists and its saveMeshFileInSeparateFile flag is true; otherwise the
                    // temporary ".acmo" file is not moved.
                    DataReference meshProperties = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context,
                        mechanicalModel.Container, "SimulationMeshProperties"));

                    if (meshProperties != null)
                    {
                        bool saveMeshFileInSeparateFile = DataModelHelper.GetProperty<bool>(context, meshProperties,
                            "saveMeshFileInSeparateFile");

                        if (saveMeshFileInSeparateFile)
                        {
                            File.Move(databaseSaveArgs.Filename + ".acmo", fname + ".acmo");

                            DataReference dr = Addin.GetSimMeshFileRef(context);
                            mesh = RegisterFileCommand.InvokeAndWait(context, fname + ".acmo", null, dr);

                            AssociateFileWithContainerCommand.InvokeAndWait(context, mesh,
                            mechanicalModel.Container);
                            DataModelHelper.SetProperty(context, mechanicalModel, "MeshFile", mesh);
                        }
                    }
                }
                else
                {
                    // An already registered mesh file is replaced regardless of the mesh property,
                    // using the ".acmo" file expected beside the temporary database.
                    string dest = DataModelHelper.GetProperty<string>(context, mesh, "Location");

                    if (File.Exists(dest))
                    {
                        File.Delete(dest);
                    }

                    File.Move(databaseSaveArgs.Filename + ".acmo", dest);
                }
            }
        }
        public void OnCaptionChanged(object sender, EventArgs args)
        {
            FrameworkEventHandler asyncHandler = delegate()
            {
            };

            RemotingEventHelper.FrameworkAsynchronousEvent(connectionObject, x => new AsynchronousEventHandlerTrackingHelper(x), asyncHandler);
        }

        /// <summary>
        /// Duplicates the Workbench system owning the duplicated environment's setup, in a
        /// synchronous event. Each failed lookup (other args, no model, no matching setup, no
        /// system) ends the handler without effect.
        /// </summary>
        public void OnEnvironmentDuplicated(object sender, EventArgs args)
        {
            FrameworkEventHandler asyncHandler = delegate()
            {
                EnvironmentDuplicatedEventArgs environmentDuplicatedEventArgs = args as EnvironmentDuplicatedEventArgs;

                if (environmentDuplicatedEventArgs == null)
                {
                    return;
                }

                DataReference modelRef = GetModelReference();
                if (modelRef == null)
                {
                    return;
                }

                IFullContext context = connectionObject.CallbackContext;

                DataReference setupToDuplicate = null;
                // Matches the event's EnvironmentId against each setup's EnvironmentId property;
                // null is passed as the result for no match.
                setupToDuplicate = GetSetupFromEnvironmentEventArgs(context, environmentDuplicatedEventArgs, setupToDuplicate);
                if (setupToDuplicate == null)
                {
                    return;
                }

                try
                {
                    //Get the EditorLocker, which is a helper class. It will set the model as read/write
                    //when EditorLocker is created, and in this instance, when EditorLocker is destroyed
                    //(going out of scope below) it will return the Model to read only or busy.  Properly done,
                    //this can prevent the Model from locking up in implicit external modification issues.
                    using (EditorLocker editorLocker = new EditorLocker(context, modelRef.Container))
                    {
                        DataReference systemToCopy = ProjectHierarchyHelper.GetSystemForContainer(context, setupToDuplicate.Container);

                        if (systemToCopy == null)
                        {
                            return;
                        }

                        // Busy API calls stay allowed for the copy; the finally block below
                        // switches them off on every path, including the early return above.
                        if (connectionObject != null)
                        {
                            connectionObject.MechanicalApplicationApi.AllowBusyAPICall = true;
                        }

                        // The duplicate type is set around CopySystemCommand: chosen from
                        // DuplicateWithoutResults before the copy and reset to None right after
                        // it.
                        if (environmentDuplicatedEventArgs.DuplicateWithoutResults)
                        {
                            Addin.StaticHelper.SetDuplicateType(connectionObject.CallbackContext, DuplicateType.DuplicateWithoutResults);
                        }
                        else
                        {
                            Addin.StaticHelper.SetDuplicateType(connectionObject.CallbackContext, DuplicateType.DuplicateWithResults);
                        }

                        DataReference parentMaster = systemToCopy;
                        PositionType position = PositionType.Local;
                        // Cells shared with the source system are passed to the copy, which is
                        // placed with PositionType.Local, uses the source system as parent master
                        // and gets an empty string for its last argument.
                        IEnumerable<DataReference> sharedCells = ProjectHierarchyHelpers.GetCellsToShareForSharedModel(context, systemToCopy);

                        DataReference newSystem = CopySystemCommand.InvokeAndWait(connectionObject.CallbackContext, systemToCopy, sharedCells, position, parentMaster, string.Empty);

                        Addin.StaticHelper.SetDuplicateType(connectionObject.CallbackContext, DuplicateType.None);

                        // Reads the new system's components; exceptions there are traced and not
                        // rethrown.
                        RefreshCopiedSystem(newSystem, context, connectionObject.CallbackContext);
                    }
                }
                finally
                {
                    if (connectionObject != null)
                    {
                        connectionObject.MechanicalApplicationApi.AllowBusyAPICall = false;
                    }
                }
            };

            RemotingEventHelper.FrameworkSynchronousEvent(asyncHandler);
        }

        public void OnEnvironmentDeleted(object sender, EventArgs args)
        {

        }

        /// <summary>
        /// Unlike most handlers, checks the model before dispatching, so a missing model throws to
        /// the remote caller at once.
        /// </summary>
        public void OnEnvironmentNewAnalysis(object sender, EventArgs args)
        {
            DataReference thisModel = GetModelReference();
            if (thisModel == null)
            {
                const string ERROR_MSG = "Could not add the system created in Mechanical to the Project Schematic.";
                throw new UserReadableFailureException(Melmedex.Core.Locale.Message.Format(ERROR_MSG));
            }

            FrameworkEventHandler asyncHandler = delegate()
            {
                try
                {

                    //Get the EditorLocker, which is a helper class. It will set the model as read/write
                    //when EditorLocker is created, and in this instance, when EditorLocker is destroyed
                    //(going out of scope below) it will return the Model to read only or busy.  Properly done,
                    //this can prevent the Model from locking up in implicit external modification issues.
                    using (EditorLocker editorLocker = new EditorLocker(CurrentContext.AsCommandContext, thisModel.Container))
                    {
                        if (connectionObject != null)
                        {
                            connectionObject.MechanicalApplicationApi.AllowBusyAPICall = true;
                        }

                        EnvironmentNewAnalysisEventArgs environmentNewAnalysisEventArgs = args as EnvironmentNewAnalysisEventArgs;

                        string analysisType = environmentNewAnalysisEventArgs.AnalysisType;
                        string physicsType = environmentNewAnalysisEventArgs.PhysicsType;
                        string solverType = environmentNewAnalysisEventArgs.SolverType;
                        int environmentId = environmentNewAnalysisEventArgs.EnvironmentId;

                        // GetSystemClass returns null when no template system matches; the
                        // following systemClass.Id then raises NullReferenceException, which the
                        // catch below converts into the same user-readable failure.
                        TemplatesLoader.SystemClass systemClass = GetSystemClass(analysisType, physicsType, solverType);

                        DataReference template = GetTemplateFromMechanicalName(systemClass.Id);
                        // The target system is found from the editor's environment id within this
                        // model's container; its shared cells and the template are passed to
                        // CreateSystemCommand with PositionType.Local.
                        DataReference thisSystem = ProjectHierarchyHelpers.GetSystemFromEnvironmentIdAndModel(environmentId, thisModel.Container, CurrentContext.AsQueryContext);

                        DataReference geom = ProjectHierarchyHelpers.GetSimulationDataReference("Geometry", CurrentContext.AsCommandContext, thisSystem);

                        DataReference eng = ProjectHierarchyHelpers.GetSimulationDataReference("EngineeringData", CurrentContext.AsCommandContext, thisSystem);

                        IEnumerable<DataReference> sharedCells =
                            ProjectHierarchyHelpers.GetCellsToShareForSharedModel(CurrentContext.AsCommandContext, thisSystem);

                        CreateSystemCommand.InvokeAndWait(CurrentContext.AsCommandContext, template, "", sharedCells, null, null,
                            new PositionType?(PositionType.Local),
                            thisSystem);
                    }
                }
                catch (NullReferenceException nullReferenceException)
                {
                    const string ERROR_MSG = "Could not add the system created in Mechanical to the Project Schematic.";
                    // The NullReferenceException is kept as the inner exception; exceptions of
                    // other types pass through unchanged.
                    throw new UserReadableFailureException(Melmedex.Core.Locale.Message.Format(ERROR_MSG), nullReferenceException);
                }
                finally
                {
                    // Clears busy calls on every exit, including the failure path above.
                    connectionObject.MechanicalApplicationApi.AllowBusyAPICall = false;
                }
            };

            RemotingEventHelper.FrameworkSynchronousEvent(asyncHandler);
        }

        /// <summary>
        /// Records a newly submitted remote job against the active design point and starts polling
        /// its status. Each missing piece (args, job id, solution cell, storage entity or bound
        /// storage object) ends the handler without effect.
        /// </summary>
        public void OnJobAdded(object sender, EventArgs args)
        {
            FrameworkEventHandler asyncHandler = delegate()
            {
                RemoteJobInformationEventArgs remoteJobInformationEventArgs = args as RemoteJobInformationEventArgs;

                if (remoteJobInformationEventArgs == null)
                {
                    return;
                }

                if (remoteJobInformationEventArgs.JobId == null)
                {
                    return;
                }

                string jobId = remoteJobInformationEventArgs.JobId;
                // Jobs with id "local_synchronous" are ignored; every other id is tracked.
                if (jobId == "local_synchronous")
                {
                    return;
                }

                // The solution cell is found from the DS id; its container holds the
                // RemoteUpdateInformationStorage entity.
                DataReference simulationDR = connectionObject.GetDataReferenceForDSId(remoteJobInformationEventArgs.DSId, WB2CellType.Solution);
                if (simulationDR == null)
                {
                    return;
                }

                DataReference remoteUpdateInformationStorageDataReference =
                    ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(connectionObject.CallbackContext,
                                                                                           simulationDR.Container,
                                                                                           "RemoteUpdateInformationStorage"));
                if (remoteUpdateInformationStorageDataReference == null)
                {
                    return;
                }

                RemoteUpdateInformationStorage remoteUpdateInformationStorage =
                    connectionObject.CallbackContext.Project.TryBind<RemoteUpdateInformationStorage>(remoteUpdateInformationStorageDataReference);

                if (remoteUpdateInformationStorage == null)
                {
                    return;
                }

                DataReference activeDesignPointReference = GetActiveDesignPointQuery.InvokeAndWait(connectionObject.CallbackContext);

                // A job already recorded for this design point is not added again, so a repeated
                // event neither signals JobManager nor starts a second poll.
                if (remoteUpdateInformationStorage.ContainsJobForDesignpoint(jobId, activeDesignPointReference))
                {
                    return;
                }

                remoteUpdateInformationStorage.AddJobForDesignpoint(jobId, activeDesignPointReference);

                // JobManager is signalled only when an instance exists; polling starts regardless.
                if (Melmedex.JobManager.JobManager.Instance != null)
                {
                    Melmedex.JobManager.JobManager.Instance.SignalJobAdded();
                }

                JobStatusManager.Instance.StartPollingForJob(jobId);
            };


            // Dispatched through the overload that takes no connection or tracking factory.
            RemotingEventHelper.FrameworkAsynchronousEvent(asyncHandler);
        }

        public void OnJobRemoved(object sender, EventArgs args)
        {
            FrameworkEventHandler asyncHandler = delegate()
            {
                RemoteJobInformationEventArgs remoteJobInformationEventArgs = args as RemoteJobInformationEventArgs;

                if (remoteJobInformationEventArgs == null)
                {
                    return;
                }

                if (remoteJobInformationEventArgs.JobId == null)
                {
                    return;
                }

                string jobId = remoteJobInformationEventArgs.JobId;
                if (jobId == "local_synchronous")
                {
                    return;
                }

                DataReference simulationDR = connectionObject.GetDataReferenceForDSId(remoteJobInformationEventArgs.DSId, WB2CellType.Solution);
                if (simulationDR == null)
                {
                    return;
                }

                DataReference remoteUpdateInformationStorageDataReference =
                    ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(connectionObject.CallbackContext,
                                                                                           simulationDR.Container,
                                                                                           "RemoteUpdateInformationStorage"));
                if (remoteUpdateInformationStorageDataReference == null)
                {
                    return;
                }

                RemoteUpdateInformationStorage remoteUpdateInformationStorage =
                    connectionObject.CallbackContext.Project.TryBind<RemoteUpdateInformationStorage>(remoteUpdateInformationStorageDataReference);

                if (remoteUpdateInformationStorage == null)
                {
                    return;
                }

                DataReference activeDesignPointReference = GetActiveDesignPointQuery.InvokeAndWait(connectionObject.CallbackContext);


                // The job is removed only when it is recorded for the currently active design
                // point; the same job recorded under another design point is left alone.
                if (remoteUpdateInformationStorage.ContainsJobForDesignpoint(jobId, activeDesignPointReference))
                {
                    remoteUpdateInformationStorage.RemoveJobForDesignpoint(jobId, activeDesignPointReference);
                }
            };


            RemotingEventHelper.FrameworkAsynchronousEvent(asyncHandler);
        }

        public void OnDataGenerated(object sender, EventArgs eventArgs)
        {

        }

        /// <summary>
        /// Saves the project through the UI save operation when running interactively, or through
        /// SaveCommand otherwise.
        /// </summary>
        public void OnFileSaveProject(object sender, EventArgs args)
        {
            FrameworkEventHandler asyncHandler = delegate()
            {
                // Returns immediately while an earlier save from this handler is still running.
                if (inFileSaveProject)
                {
                    return;
                }

                try
                {
                    inFileSaveProject = true;

                    if (args != null)
                    {
                        // Busy API calls are changed only when the args are
                        // AllowBusyAPICallEventArgs; the value is copied as sent, which may be
                        // false.
                        AllowBusyAPICallEventArgs allowApiCallArgs = args as AllowBusyAPICallEventArgs;
                        if (allowApiCallArgs != null && connectionObject != null)
                        {
                            connectionObject.MechanicalApplicationApi.AllowBusyAPICall = allowApiCallArgs.AllowBusyAPICall;
                        }
                    }

                    try
                    {
                        if (Melmedex.UI.UIManager.IsRunningInteractively)
                        {
                            Melmedex.UI.UIManager.Instance.InvokeOperation(typeof(SaveProjectOperation));
                        }
                        else
                        {
                            SaveCommand.InvokeAndWait(connectionObject.CallbackContext, null, true);
                        }
                    }
                    finally
                    {
                        // The inner finally clears busy calls before the outer one clears the
                        // guard, so both are reset even when the save throws.
                        if (connectionObject != null)
                        {
                            connectionObject.MechanicalApplicationApi.AllowBusyAPICall = false;
                        }
                    }
                }


                finally
                {
                    inFileSaveProject = false;
                }
            };


            RemotingEventHelper.FrameworkAsynchronousEvent(connectionObject, x => new AsynchronousEventHandlerTrackingHelper(x), asyncHandler);
        }

        public void OnUpdateMeshCell(object sender, EventArgs args)
        {
            FrameworkEventHandler asyncHandler = delegate()
            {
                DataReference modelReference = GetModelReference();
                if (modelReference != null)
                {
                    // Updates the first component of the model container, passing true to
                    // UpdateComponentCommand.
                    ReadOnlyCollection<DataReference> components = GetComponentsForContainerQuery.InvokeAndWait(connectionObject.CallbackContext, modelReference.Container);

                    UpdateComponentCommand.InvokeAndWait(connectionObject.CallbackContext, ListOperations.TryFirst<DataReference>(components), true);
                }
            };

            RemotingEventHelper.FrameworkSynchronousEvent(asyncHandler);
        }

        public void OnSolve(object sender, EventArgs e)
        {
            // The args are cast before dispatch and captured by the delegate, which publishes a
            // "Solve" standard event carrying the solve handler name and environment ids through
            // PublishAndWait.
            SolveEventArgs solveArgs = e as SolveEventArgs;
            FrameworkEventHandler asyncHandler = delegate()
            {
                Melmedex.Core.Events.StandardEvent standardEvent = new Melmedex.Core.Events.StandardEvent("Solve", "Mechanical", "EventHandler");
                standardEvent.AddData("SolveHandlerName", solveArgs.SolveHandlerName);
                standardEvent.AddData("EnvironmentIds", solveArgs.EnvironmentIds);
                connectionObject.CallbackContext.EventManager.PublishAndWait(standardEvent);
            };

            

            RemotingEventHelper.FrameworkAsynchronousEvent(connectionObject, x => new AsynchronousEventHandlerTrackingHelper(x), asyncHandler);
        }

        /// <summary>
        /// External load group has been deleted.
        /// </summary>
        /// <param name="sender">
        /// The object that fired the event.
        /// </param>
        /// <param name="args">
        /// An event argument with the external load group id.
        /// </param>
        public void OnExternalLoadGroupDeleted(object sender, EventArgs args)
        {
            FrameworkEventHandler asyncHandler = delegate()
            {
                ExternalLoadGroupDeletedEventArgs externalLoadGroupDeletedEventArgs =
                    args as ExternalLoadGroupDeletedEventArgs;

                if (externalLoadGroupDeletedEventArgs == null)
                {
                    return;
                }

                // Two phases: a notification that is not after erase removes the imported load in
                // the project; the after-erase one removes the load record from the setup and
                // unregisters its file.
                if (!externalLoadGroupDeletedEventArgs.OnAfterErase)
                {
                    this.RemoveImportedLoad(externalLoadGroupDeletedEventArgs);
                    return;
                }
                int externalLoadGroupId = externalLoadGroupDeletedEventArgs.ExternalLoadGroupId;
                int environmentId = externalLoadGroupDeletedEventArgs.EnvironmentId;

                // The environment id locates the setup cell; a missing setup or list leaves
                // nothing to remove.
                DataReference setupDataReference = connectionObject.GetDataReferenceForDSId(environmentId, WB2CellType.Setup);

                List<ExternalLoadData> externalLoadDataList = null;

                if (setupDataReference != null)
                {
                    externalLoadDataList = DataModelHelper.GetProperty<List<ExternalLoadData>>(connectionObject.CallbackContext, setupDataReference, "ListExternalLoads");
                }

                if (externalLoadDataList != null)
                {
                    ExternalLoadData externalLoadData = null;

                    // Only the first entry whose Id equals the group id is removed; both flags
                    // passed to UnregisterFileCommand are false.
                    foreach (ExternalLoadData externalLoadDataIterator in externalLoadDataList)
                    {
                        if (externalLoadGroupId == externalLoadDataIterator.Id)
                        {
                            externalLoadData = externalLoadDataIterator;
                            break;
                        }
                    }

                    if (externalLoadData != null)
                    {
                        externalLoadDataList.Remove(externalLoadData);

                        bool deleteIfBackup = false;
                        bool set = false;
                        Melmedex.Core.FileManagement.Commands.UnregisterFileCommand.InvokeAndWait(connectionObject.CallbackContext,
                            externalLoadData.FileRef, deleteIfBackup, set);
                    }
                }

            };

            RemotingEventHelper.FrameworkAsynchronousEvent(connectionObject, x => new AsynchronousEventHandlerTrackingHelper(x), asyncHandler);
        }

        /// <summary>
        /// Scans every template system and keeps the last one whose analysis and physics types
        /// match exactly and whose solver list contains the solver; null when none matches.
        /// Example: if two classes match, the later one in Addin.SystemHandler.Systems is returned.
        /// </summary>
        private static TemplatesLoader.SystemClass GetSystemClass(string analysisType, string physicsType,
            string solverType)
        {
            TemplatesLoader.SystemClass systemClass = null;
            foreach (TemplatesLoader.SystemClass tempSystemClass in Addin.SystemHandler.Systems)
            {
                if (analysisType == tempSystemClass.AnalysisTypeString && physicsType == tempSystemClass.PhysicsType &&
                    tempSystemClass.Solvers.Contains(solverType))
                {
                    systemClass = tempSystemClass;
                }
            }
            return systemClass;
        }

        /// <summary>
        /// Returns the incoming setupToDuplicate unchanged when no setup matches, so the caller's
        /// null means no match.
        /// </summary>
        private DataReference GetSetupFromEnvironmentEventArgs(IFullContext context, EnvironmentDuplicatedEventArgs environmentDuplicatedEventArgs, DataReference setupToDuplicate)
        {
            var allSetupReferences = GetSetupReferences();

            foreach (DataReference setupReference in allSetupReferences)
            {
                // For each setup container the setup entity type is asked of the helper before
                // fetching the entity and reading its EnvironmentId.
                var dsHelper = new DataSourceHelper(context);
                DataReference setupEntity = dsHelper.GetEntity(setupReference.Container, dsHelper.GetSimulationSetupEntityType(setupReference.Container));
                int DSId = DataModelHelper.GetProperty<int>(context, setupEntity, "EnvironmentId");
                if (DSId == environmentDuplicatedEventArgs.EnvironmentId)
                {
                    setupToDuplicate = setupEntity;
                    break;
                }
            }
            return setupToDuplicate;
        }

        private void RemoveImportedLoad(ExternalLoadGroupDeletedEventArgs externalLoadGroupDeletedEventArgs)
        {

            if (externalLoadGroupDeletedEventArgs.EnvironmentId == 0) //EnvironmentId 0 is reserved for Model
            {
                this.RemoveImportedLoadFromModel(externalLoadGroupDeletedEventArgs);
                return;
            }
            this.RemoveImportedLoadFromSetup(externalLoadGroupDeletedEventArgs);
        }

        /// <summary>
        /// If the load's identifier names a container connected upstream of the model, that
        /// connection is deleted and the model refreshed from it; in every other case, including no
        /// connection entity or no binding, the editor is asked to remove the imported load
        /// directly.
        /// </summary>
        private void RemoveImportedLoadFromModel(ExternalLoadGroupDeletedEventArgs externalLoadGroupDeletedEventArgs)
        {

            DataReference modelReference = GetModelReference();
            if (modelReference == null)
            {
                return;
            }

            IEnumerable<DataReference> containerConnectionDataReferences =
                ProjectSchematicHelper.GetDataReferencesByType(connectionObject.CallbackContext,
                    modelReference.Container,
                    "ContainerConnections");

            DataReference containerConnectionDataReference = ListOperations.TryFirst(containerConnectionDataReferences);

            if (containerConnectionDataReference == null)
            {
                this.IssueRemoveImportedLoadForModel(externalLoadGroupDeletedEventArgs);
                return;
            }

            ContainerConnections containerConnections = DataModelHelper.TryBind<ContainerConnections>(connectionObject.CallbackContext, containerConnectionDataReference);

            if (containerConnections == null)
            {
                this.IssueRemoveImportedLoadForModel(externalLoadGroupDeletedEventArgs);
                return;
            }

            DataContainerReference upstreamContainerReference = FindUpstreamContainerReference(externalLoadGroupDeletedEventArgs.ExternalDataIdentifier, containerConnections);

            if (upstreamContainerReference != null)
            {
                this.IssueRefreshCommandForModel(upstreamContainerReference, modelReference);
                return;
            }

            this.IssueRemoveImportedLoadForModel(externalLoadGroupDeletedEventArgs);
        }

        /// <summary>
        /// Cuts the identifier at the last "Ecad" occurrence to get the upstream container name,
        /// then returns the first connection whose container has that name, or null. Example:
        /// "Setup 2Ecad" gives "Setup 2"; an identifier without "Ecad" is used whole.
        /// </summary>
        private static DataContainerReference FindUpstreamContainerReference(string externalDataIdentifier, ContainerConnections containerConnections)
        {
            string upstreamContainerName = externalDataIdentifier;
            int ecadIndex = externalDataIdentifier.LastIndexOf("Ecad", StringComparison.InvariantCulture);
            if (ecadIndex != -1)
            {
                upstreamContainerName = externalDataIdentifier.Remove(ecadIndex);
            }

            Set<Connection> allConnectionsSet = containerConnections.BuildConnectionSet();
            foreach (Connection connection in allConnectionsSet)
            {
                if (connection.container.Name == upstreamContainerName)
                {
                    return connection.container;
                }
            }
            return null;
        }

        /// <summary>
        /// Deletes the transfer connection between the two containers' master components, then
        /// refreshes the model against only that upstream container; busy calls are allowed for the
        /// whole sequence and cleared in the finally block.
        /// </summary>
        private void IssueRefreshCommandForModel(DataContainerReference upstreamContainerReference, DataReference modelReference)
        {
            try
            {
                connectionObject.MechanicalApplicationApi.AllowBusyAPICall = true;

                DataReference upstreamMasterComponent = GetMasterComponentForContainerQuery.InvokeAndWait(connectionObject.CallbackContext, upstreamContainerReference);
                DataReference thisMasterComponent = GetMasterComponentForContainerQuery.InvokeAndWait(connectionObject.CallbackContext, modelReference.Container);
                DeleteTransferConnectionCommand.InvokeAndWait(connectionObject.CallbackContext, upstreamMasterComponent, thisMasterComponent);

                ReadOnlyCollection<DataContainerReference> listContainer = new ReadOnlyCollection<DataContainerReference>(new List<DataContainerReference>() { upstreamContainerReference });

                RefreshModel.InvokeAndWait(connectionObject.CallbackContext, modelReference.Container, listContainer, true, false, null);
            }
            finally
            {
                connectionObject.MechanicalApplicationApi.AllowBusyAPICall = false;
            }
        }

        /// <summary>
        /// Fallback: asks RefreshModel to remove the load by identifier through the connection,
        /// with busy calls allowed only for that call.
        /// </summary>
        private void IssueRemoveImportedLoadForModel(ExternalLoadGroupDeletedEventArgs externalLoadGroupDeletedEventArgs)
        {
            try
            {
                connectionObject.MechanicalApplicationApi.AllowBusyAPICall = true;
                RefreshModel.RemoveImportedLoad2(connectionObject, externalLoadGroupDeletedEventArgs.ExternalDataIdentifier);
            }
            finally
            {
                connectionObject.MechanicalApplicationApi.AllowBusyAPICall = false;
            }
        }

        /// <summary>
        /// Setup counterpart of RemoveImportedLoadFromModel: the setup cell is found from the
        /// environment id and the same fallback order applies.
        /// </summary>
        private void RemoveImportedLoadFromSetup(ExternalLoadGroupDeletedEventArgs externalLoadGroupDeletedEventArgs)
        {
            DataReference setupReference = GetDataReferenceForDSIdAndCellType(externalLoadGroupDeletedEventArgs.EnvironmentId, WB2CellType.Setup);

            if (setupReference == null)
            {
                return;
            }

            IEnumerable<DataReference> containerConnectionDataReferences =
                ProjectSchematicHelper.GetDataReferencesByType(connectionObject.CallbackContext,
                    setupReference.Container,
                    "ContainerConnections");

            DataReference containerConnectionDataReference = ListOperations.TryFirst(containerConnectionDataReferences);

            if (containerConnectionDataReference == null)
            {
                this.IssueRemoveImportedLoadForSetup(externalLoadGroupDeletedEventArgs);
                return;
            }

            ContainerConnections containerConnections = DataModelHelper.TryBind<ContainerConnections>(connectionObject.CallbackContext, containerConnectionDataReference);

            if (containerConnections == null)
            {
                this.IssueRemoveImportedLoadForSetup(externalLoadGroupDeletedEventArgs);
                return;
            }

            DataContainerReference upstreamContainerReference = FindUpstreamContainerReference(externalLoadGroupDeletedEventArgs.ExternalDataIdentifier, containerConnections);

            if (upstreamContainerReference != null)
            {
                this.IssueRefreshCommandForSetup(upstreamContainerReference, setupReference);
                return;
            }

            this.IssueRemoveImportedLoadForSetup(externalLoadGroupDeletedEventArgs);
        }

        /// <summary>
        /// Same sequence as IssueRefreshCommandForModel, but the refresh targets the setup
        /// container through RefreshSetup.
        /// </summary>
        private void IssueRefreshCommandForSetup(DataContainerReference upstreamContainerReference, DataReference setupReference)
        {
            try
            {
                connectionObject.MechanicalApplicationApi.AllowBusyAPICall = true;

                DataReference upstreamMasterComponent = GetMasterComponentForContainerQuery.InvokeAndWait(connectionObject.CallbackContext, upstreamContainerReference);
                DataReference thisMasterComponent = GetMasterComponentForContainerQuery.InvokeAndWait(connectionObject.CallbackContext, setupReference.Container);
                DeleteTransferConnectionCommand.InvokeAndWait(connectionObject.CallbackContext, upstreamMasterComponent, thisMasterComponent);

                ReadOnlyCollection<DataContainerReference> listContainer = new ReadOnlyCollection<DataContainerReference>(new List<DataContainerReference>() { upstreamContainerReference });

                RefreshSetup.InvokeAndWait(connectionObject.CallbackContext, setupReference.Container, listContainer, true);
            }
            finally
            {
                connectionObject.MechanicalApplicationApi.AllowBusyAPICall = false;
            }
        }

        /// <summary>
        /// Unlike the model variant, also passes the environment id to identify the setup.
        /// </summary>
        private void IssueRemoveImportedLoadForSetup(ExternalLoadGroupDeletedEventArgs externalLoadGroupDeletedEventArgs)
        {
            try
            {
                connectionObject.MechanicalApplicationApi.AllowBusyAPICall = true;
                RefreshSetup.RemoveImportedLoad2(connectionObject, externalLoadGroupDeletedEventArgs.EnvironmentId, externalLoadGroupDeletedEventArgs.ExternalDataIdentifier);
            }
            finally
            {
                connectionObject.MechanicalApplicationApi.AllowBusyAPICall = false;
            }
        }

        public void OnAddMessage(object sender, EventArgs args)
        {
            FrameworkEventHandler asyncHandler = delegate()
            {
                // Messages are stored as batch-mode messages when caching of all editor messages
                // is on, when the editor runs without UI, or when the current design point is not
                // the first. Example: interactive UI on the first design point with caching off
                // stores nothing.
                if (connectionObject.ShouldCacheAllMechanicalEditorMessages || 
                    !connectionObject.IsRunningUI() ||
                    !Addin.IsCurrentDesignPointFirstDesignPoint(connectionObject.CallbackContext))
                {
                    AddMessageEventArgs addMessageArgs = args as AddMessageEventArgs;

                    Addin.AddMechanicalEditorBatchModeMessage(connectionObject.CallbackContext, addMessageArgs.Message, addMessageArgs.Level);
                }
            };

            RemotingEventHelper.FrameworkAsynchronousEvent(connectionObject, x => new AsynchronousEventHandlerTrackingHelper(x), asyncHandler);
        }

        public void OnRefreshData(object sender, EventArgs args)
        {
            FrameworkEventHandler asyncHandler = delegate
            {
                try
                {
                    // Busy calls are allowed for the whole refresh; the Type of the args selects
                    // one of four refresh kinds, and any other type only resets busy calls.
                    connectionObject.MechanicalApplicationApi.AllowBusyAPICall = true;

                    RefreshDataEventArgs refreshDataArgs = args as RefreshDataEventArgs;

                    // Material refresh: the model is refreshed with no container list, then every
                    // setup the same way.
                    if (refreshDataArgs.Type == RefreshDataType.Material)
                    {
                        DataReference modelReference = GetModelReference();

                        if (modelReference != null)
                        {
                            RefreshModel.InvokeAndWait(this.connectionObject.CallbackContext, modelReference.Container, null, true, false, null);
                        }
                        // Also call RefreshSetup for each setup
                        var allSetupReferences = GetSetupReferences();
                        foreach (DataReference setupReference in allSetupReferences)
                        {
                            RefreshSetup.InvokeAndWait(this.connectionObject.CallbackContext, setupReference.Container, null, true);
                        }
                    }
                    else if (refreshDataArgs.Type == RefreshDataType.EngineeringData)
                    {
                        DataReference modelReference = GetModelReference();

                        if (modelReference != null)
                        {
                            var dsHelper = new DataSourceHelper(connectionObject.CallbackContext);
                            // Engineering data refresh targets only the model's engineering data
                            // source container; nothing happens if there is none.
                            DataContainerReference engineeringDataContainer = dsHelper.GetSourceContainer(modelReference.Container, "Melmedex.EngineeringData.Commands.Addin:Engineering Data", false);
                            if (engineeringDataContainer != null)
                            {
                                ReadOnlyCollection<DataContainerReference> listContainer =
                                    new ReadOnlyCollection<DataContainerReference>(new List<DataContainerReference>() { engineeringDataContainer });

                                RefreshModel.InvokeAndWait(this.connectionObject.CallbackContext,
                                    modelReference.Container, listContainer, true, false, null);
                            }
                        }
                    }
                    else if (refreshDataArgs.Type == RefreshDataType.Geometry)
                    {
                        DataReference modelReference = GetModelReference();

                        if (modelReference != null)
                        {
                            // This code handles importing the new geometry.
                            var dsHelper = new DataSourceHelper(connectionObject.CallbackContext);
                            DataContainerReference geometryContainer = dsHelper.GetSourceContainer(modelReference.Container, "Melmedex.DesignModeler.Core.Addin:Geometry", false);
                            // Without a direct geometry source, connections are scanned: any
                            // connection whose upstream data can be retrieved and whose data type
                            // is "Geometry" supplies the container, a later match replacing an
                            // earlier one.
                            if (geometryContainer == null)
                            {
                                //This may be a geometry container connected via Transfer Data
                                var thisContainerConnectionDataReferences = ProjectSchematicHelper.GetDataReferencesByType(connectionObject.CallbackContext, modelReference.Container, "ContainerConnections");
                                if (thisContainerConnectionDataReferences != null)
                                {
                                    foreach (DataReference containerConnectionsDataReference in thisContainerConnectionDataReferences)
                                    {
                                        ContainerConnections containerConnections = DataModelHelper.TryBind<ContainerConnections>(connectionObject.CallbackContext, containerConnectionsDataReference);
                                        Set<Connection> allConnectionsSet = containerConnections.BuildConnectionSet();

                                        foreach (Connection thisContainerConnection in allConnectionsSet)
                                        {
                                            DataReference upstreamDataReference = TransferDataHelper.RetrieveData(connectionObject.CallbackContext, thisContainerConnection.upstreamEntity, thisContainerConnection.connectionGuid);
                                            if (upstreamDataReference != null)
                                            {
                                                if (thisContainerConnection.dataType.Equals("Geometry"))
                                                {
                                                    geometryContainer = thisContainerConnection.container;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            if (geometryContainer != (DataContainerReference)null)
                            {
                                ReadOnlyCollection<DataContainerReference> listContainer =
                                    new ReadOnlyCollection
                                        <DataContainerReference>(new List<DataContainerReference>() {geometryContainer});

                                // The geometry refresh passes true for the flag that the material
                                // and engineering data refreshes pass as false.
                                RefreshModel.InvokeAndWait(this.connectionObject.CallbackContext,
                                    modelReference.Container, listContainer, true, true, null);
                            }
                        }
                    }
                    else if (refreshDataArgs.Type == RefreshDataType.Setup)
                    {
                        // Setup refresh: FolderDSId names the setup to refresh and DSId the setup
                        // whose container is the source; both must resolve.
                        var setupContainerToRefresh = GetDataReferenceForDSIdAndCellType(refreshDataArgs.FolderDSId, WB2CellType.Setup);
                        if (setupContainerToRefresh != null)
                        {
                            var setupDr = GetDataReferenceForDSIdAndCellType(refreshDataArgs.DSId, WB2CellType.Setup);
                            if (setupDr != null)
                            {
                                ReadOnlyCollection<DataContainerReference> listContainer = new ReadOnlyCollection<DataContainerReference>(new List<DataContainerReference>() { setupDr.Container });
                                RefreshSetup.InvokeAndWait(this.connectionObject.CallbackContext, setupContainerToRefresh.Container,
                                                                listContainer, true);
                            }
                        }
                    }
                }
                finally
                {
                    connectionObject.MechanicalApplicationApi.AllowBusyAPICall = false;
                }

            };

            RemotingEventHelper.FrameworkSynchronousEvent(asyncHandler);
        }

        public void OnFutureIntentChanged(object sender, EventArgs args)
        {
            FrameworkEventHandler asyncHandler = delegate()
            {
                // The FutureIntent value is copied onto the setup cell matched by DSId; other args
                // or an unknown DSId are ignored.
                FutureIntentChangedEventArgs eventArgs = args as FutureIntentChangedEventArgs;
                if (eventArgs != null)
                {
                    DataReference mechanicalMechanical = GetDataReferenceForDSIdAndCellType(eventArgs.DSId, WB2CellType.Setup);
                    if(mechanicalMechanical != null)
                    {
                        DataModelHelper.SetProperty<bool>(connectionObject.CallbackContext, mechanicalMechanical, "FutureIntent", eventArgs.FutureIntent);
                    }
                }
            };


            RemotingEventHelper.FrameworkAsynchronousEvent(connectionObject, x => new AsynchronousEventHandlerTrackingHelper(x), asyncHandler);
        }

        /// <summary>
        /// Publishes an ACLE release request on a separate thread and waits up to 5000
        /// milliseconds. Exceptions from the join are published as error messages; if the join did
        /// not report completion, by timeout or exception, the thread is aborted.
        /// </summary>
        public void OnRequestACLERelease(object sender, EventArgs args)
        {
            FrameworkEventHandler asyncHandler = delegate()
            {
                var thread = new ThreadWrapper(new ParameterizedThreadStart(ACLEReleaseThread));
                thread.Start();

                bool joined = false;
                try
                {
                    joined = thread.JoinAndRethrow(5000);
                }
                catch (Exception communicationException)
                {
                    ErrorHelper.PublishExceptionMessage(communicationException.Message, communicationException);
                }
                finally
                {
                    if (!joined)
                    {
                        thread.Abort();
                    }
                }
            };

            RemotingEventHelper.FrameworkAsynchronousEvent(connectionObject, x => new AsynchronousEventHandlerTrackingHelper(x), asyncHandler);
        }

        /// <summary>
        /// Thread body: publishes a RequestAcleReleaseEvent for "MECH" through the framework event
        /// manager and waits for it.
        /// </summary>
        public void ACLEReleaseThread(Object parameter)
        {
            RequestAcleReleaseEvent requestAcleReleaseEvent = new RequestAcleReleaseEvent("MECH");
            EventManager.FrameworkInstance.PublishAndWait(requestAcleReleaseEvent);
        }

        /// <summary>
        /// Checked-out and checked-in run the same browse-mode update for other Mechanical editors,
        /// dispatched through _fifoHelper instead of RemotingEventHelper.
        /// </summary>
        public void OnACLECheckedOut(object sender, EventArgs args)
        {
            _fifoHelper.FrameworkAsynchronousFifoEvent(delegate()
            {
                ExternalProcessHandlers.SetBrowseModeInOtherMechanicalEditorsIfNecessary(connectionObject.CallbackContext, connectionObject.GetDataReference().Container);
            });
        }
        public void OnACLECheckedIn(object sender, EventArgs args)
        {
            _fifoHelper.FrameworkAsynchronousFifoEvent(delegate()
            {
                ExternalProcessHandlers.SetBrowseModeInOtherMechanicalEditorsIfNecessary(connectionObject.CallbackContext, connectionObject.GetDataReference().Container);
            });
        }
        public void OnBackupFiles(object sender, EventArgs args)
        {
            FrameworkEventHandler asyncHandler = delegate()
            {
                BeforeActionEventArgs beforeSolveArgs = args as Melviren.Simulation.RemoteItf.BeforeActionEventArgs;
                List<string> filesToKeep = beforeSolveArgs.FilesToKeep;
                List<string> additionalFilesToBackup = beforeSolveArgs.AdditionalFilesToBackup;

                // ObjectID -1 means no specific object, and the listed files are backed up
                // directly. Otherwise the Simulation cell for the id is found and its add-in files
                // are backed up with both lists; an unknown id backs up nothing.
                if (beforeSolveArgs.ObjectID != -1)
                {
                    DataReference dataReference =
                        GetDataReferenceForDSIdAndCellType(beforeSolveArgs.ObjectID, WB2CellType.Simulation);

                    if (dataReference != null)
                    {
                        BackupMoveHelper backupHelper = new BackupMoveHelper(connectionObject.CallbackContext,
                            dataReference.Container, null, filesToKeep, additionalFilesToBackup);
                        backupHelper.BackupAddinFiles();
                    }
                }
                else
                {
                    // Files to keep go through a move helper and additional files through a copy
                    // helper; an empty list skips its helper.
                    if (filesToKeep.Count > 0)
                    {
                        BackupMoveHelper backupHelper = new BackupMoveHelper(connectionObject.CallbackContext);
                        backupHelper.BackupFiles(filesToKeep, additionalFilesToBackup);
                    }

                    if (additionalFilesToBackup.Count > 0)
                    {
                        BackupCopyHelper backupHelper = new BackupCopyHelper(connectionObject.CallbackContext, null, null);
                        backupHelper.BackupFiles(additionalFilesToBackup);
                    }
                }
            };

            RemotingEventHelper.FrameworkAsynchronousEvent(connectionObject, x => new AsynchronousEventHandlerTrackingHelper(x), asyncHandler);
        }

        /// <summary>
        /// Issues backup Command for Addin ContactTool data.
        /// </summary>
        /// <param name="sender">
        /// The object that fired the event.
        /// </param>
        /// <param name="args">
        /// The event argument which contains the contact tool directory name.
        /// </param>
        public void OnBeforeCleanContactTool(object sender, EventArgs args)
        {
            FrameworkEventHandler asyncHandler = delegate()
            {
                BeforeActionEventArgs beforeCleanContactToolEventArgs = args as Melviren.Simulation.RemoteItf.BeforeActionEventArgs;

                DataReference modelReference = GetModelReference();
                if (modelReference != null)
                {
                    // Contact tool files of the named directory are backed up for the model
                    // container, which is then signalled modified.
                    BackupMoveHelper backupHelper = new BackupMoveHelper(connectionObject.CallbackContext, modelReference.Container, beforeCleanContactToolEventArgs.ContactToolDirectoryName);
                    backupHelper.BackupContactToolFiles();

                    StateSignaling.SignalModified(connectionObject.CallbackContext, modelReference.Container, SpecUsage.State);
                }
            };

            RemotingEventHelper.FrameworkAsynchronousEvent(connectionObject, x => new AsynchronousEventHandlerTrackingHelper(x), asyncHandler);
        }

        public void OnDownloadResultsComplete(object sender, EventArgs args)
        {
            FrameworkEventHandler asyncHandler = delegate()
            {
                // Download completion and solve completion both clean sec files for the model
                // container; a connection and model must exist because Container is read directly.
                Melmedex.Simulation.Core.Addin.CleanSecFiles(connectionObject.CallbackContext, this.GetModelReference().Container);
            };

            RemotingEventHelper.FrameworkSynchronousEvent(asyncHandler);
        }

        public void OnSolveComplete(object sender, EventArgs args)
        {
            FrameworkEventHandler asyncHandler = delegate()
            {
                Melmedex.Simulation.Core.Addin.CleanSecFiles(connectionObject.CallbackContext, this.GetModelReference().Container);
            };

            RemotingEventHelper.FrameworkSynchronousEvent(asyncHandler);
        }

        public void OnSolveHandlersChanged(object sender, EventArgs args)
        {
            FrameworkEventHandler asyncHandler = delegate()
            {
                // The solver manager and queue are updated from user settings first, then a
                // "ForceTableModelUpdate" event is published and waited on.
                Addin.UpdateSolverManagerAndQueueBasedOnUserSettings(connectionObject.CallbackContext, GetModelReference());
                Melmedex.Core.Events.StandardEvent standardEvent = new Melmedex.Core.Events.StandardEvent("ForceTableModelUpdate", "Mechanical", "EventHandler");
                connectionObject.CallbackContext.EventManager.PublishAndWait(standardEvent);
            };

            RemotingEventHelper.FrameworkAsynchronousEvent(connectionObject, x => new AsynchronousEventHandlerTrackingHelper(x), asyncHandler);
        }

        public void OnSelectiveGeometryUpdate(object sender, EventArgs args)
        {
            FrameworkEventHandler asyncHandler = delegate()
            {
                DataReference modelReference = GetModelReference();
                if (modelReference != null)
                {
                    DataContainerReference modelContainer = modelReference.Container;
                    SourceContainerDictionary upstreamContainerDictionary = ProjectSchematicHelper.GetModifiedUpstreamContainers(connectionObject.CallbackContext, modelContainer);
                    // Acts only when Geometry is among the modified upstream containers. When it
                    // is the only one, the model is marked refreshed with an informational
                    // message; with other modified inputs the model is left as is and a different
                    // message says so.
                    if (upstreamContainerDictionary.ContainsKey("Geometry"))
                    {
                        // Only the Geometry cell is outdated. Setting StateSignaling.SignalRefreshed is the best one can do. It does not clear other selected gids!!
                        if (upstreamContainerDictionary.Count == 1)
                        {
                            StateSignaling.SignalRefreshed(connectionObject.CallbackContext, modelContainer);
                            ErrorHelper.PublishInfoMessage(Melmedex.Core.Locale.Message.Format("The user performed a selective geometry update in Mechanical.  Although the Model cell has been refreshed, all parts in the geometry may not be up to date in Mechanical."));
                        }
                        else
                        {
                            ErrorHelper.PublishInfoMessage(Melmedex.Core.Locale.Message.Format("The user performed a selective geometry update in Mechanical.  Additional inputs to the Model cell have changed, so it will not be refreshed."));
                        }
                    }
                }
            };

            RemotingEventHelper.FrameworkSynchronousEvent(asyncHandler);
        }

        public void OnWorkbenchJournalExecute(object sender, EventArgs args)
        {
            FrameworkEventHandler asyncHandler = delegate()
            {
                WorkbenchJournalExecuteEventArgs workbenchJournalExecuteEventArgs = args as WorkbenchJournalExecuteEventArgs;

                try
                {
                    connectionObject.MechanicalApplicationApi.AllowBusyAPICall = true;
                    // Each journal gets a new Python scripting engine; the journal text is written
                    // to the console before execution, and busy API calls are allowed while it
                    // runs.
                    IScriptingEngine scriptingEngine = new Melmedex.PythonScriptingEngine.PythonScriptingEngine();
                    Console.WriteLine("Mechanical add-in will execute the following journal provided by the Mechanical editor:\n{0}", workbenchJournalExecuteEventArgs.WorkbenchJournal);
                    scriptingEngine.Execute(workbenchJournalExecuteEventArgs.WorkbenchJournal);
                }
                finally
                {
                    connectionObject.MechanicalApplicationApi.AllowBusyAPICall = false;
                }
            };

            RemotingEventHelper.FrameworkSynchronousEvent(asyncHandler);
        }

        /// <summary>
        /// Let the Mechanical add-in know that the Mechanical editor is going down so the container should stop the Mechanical editor
        /// if BatchMode and shutdown Mechanical APDL if the APDL mode is not through Mechanical launch server.
        /// </summary>
        /// <param name="sender">
        /// The object that fired the event.
        /// </param>
        /// <param name="args">
        /// The event argument.
        /// </param>
        public void OnMechanicalWantsToHide(object sender, EventArgs args)
        {
            FrameworkEventHandler asyncHandler = delegate()
            {
                DataReference modelReference = GetModelReference();
                if (modelReference != null)
                {
                    // Dispatched without the connection overload; only the model container is
                    // passed to Addin.MechanicalWantsToHide.
                    Addin.MechanicalWantsToHide(modelReference.Container);
                }
            };

            RemotingEventHelper.FrameworkAsynchronousEvent(asyncHandler);
        }

        /// <summary>
        /// Let the Mechanical add-in know that the Mechanical editor has been launched and ready to take requests.
        /// </summary>
        /// <param name="sender">
        /// The object that fired the event.
        /// </param>
        /// <param name="args">
        /// The event argument contains the id of the model.
        /// </param>
        public void OnLightGeometryRetrievalComplete(object sender, EventArgs args)
        {
            // Busy calls are enabled inside the delegate but cleared by the finally around the
            // dispatch, so they are cleared even if the delegate throws before or after the
            // assignment.
            FrameworkEventHandler syncHandler = delegate()
            {
                if (args != null)
                {
                    ModelInformationEventArgs modelInformationEventArgs = args as ModelInformationEventArgs;
                    if (modelInformationEventArgs != null)
                    {
                        int modelId = modelInformationEventArgs.ModelId;
                        // connectionObject.UnlockEditor(), in turn
                        // connectionObject.MechanicalApplicationApi.InternalLock(), in turn SimulationModel.Lock()
                        // should all be called prior to CreateBranch() so changing the DS Id could happen.
                        // Context CreateBranch() only allows 1 call per root-context, so it will throw if it get
                        // called again too soon.
                        connectionObject.MechanicalApplicationApi.AllowBusyAPICall = true;
                        connectionObject.UnlockEditor();
                        IQueryContext context = connectionObject.CallbackContext;
                        DataReference lwModelReference = connectionObject.temporayLightweightModelReference;
                        // A branch is created only when a temporary lightweight model exists;
                        // analysis, physics and solver types come from that model's template
                        // properties and the id from the event args.
                        if (lwModelReference != null)
                        {
                            int systemId = DataModelHelper.GetProperty<int>(context, lwModelReference, "ModelId");
                            TemplatePropertyRetriever templatePropertyRetriever = new TemplatePropertyRetriever(context, lwModelReference.Container);
                            connectionObject.MechanicalApplicationApi.CreateBranch(templatePropertyRetriever.AnalysisType, templatePropertyRetriever.PhysicsType, templatePropertyRetriever.SolverType, modelId);
                            // Set after the branch is created, marking the connection as a
                            // multi-stage attach.
                            connectionObject.IsMultiStageAttach = true;
                        }
                    }
                }
            };

            try
            {
                RemotingEventHelper.FrameworkSynchronousEvent(syncHandler);
            }
            finally
            {
                connectionObject.MechanicalApplicationApi.AllowBusyAPICall = false;
            }
        }


        /// <summary>
        /// Condensed geometry path is invalid.
        /// </summary>
        /// <param name="sender">
        /// The object that fired the event.
        /// </param>
        /// <param name="args">
        /// The event argument.
        /// </param>
        public void OnCondensedGeometryEmptyPath(object sender, EventArgs args)
        {
            FrameworkEventHandler syncHandler = delegate()
            {
                if (args == null)
                {
                    return;
                }

                ModelInformationEventArgs modelInformationEventArgs = args as ModelInformationEventArgs;
                if (modelInformationEventArgs == null)
                {
                    return;
                }

                int modelId = modelInformationEventArgs.ModelId;

                // Both empty-path events mark the model cell found from ModelId as modified, with
                // null change args, a false parameter flag and a null container set; args of
                // another type are ignored.
                DataReference modelReference = GetDataReferenceForDSIdAndCellType(modelId, WB2CellType.Model);

                if (modelReference != null)
                {
                    StateHelper.SetCellModified(connectionObject.CallbackContext, modelReference, null, false, null);
                }
            };

            RemotingEventHelper.FrameworkSynchronousEvent(syncHandler);
        }


        /// <summary>
        /// Mesh file path is invalid.
        /// </summary>
        /// <param name="sender">
        /// The object that fired the event.
        /// </param>
        /// <param name="args">
        /// The event argument.
        /// </param>
        public void OnMeshFileEmptyPath(object sender, EventArgs args)
        {
            FrameworkEventHandler syncHandler = delegate()
            {
                if (args == null)
                {
                    return;
                }

                ModelInformationEventArgs modelInformationEventArgs = args as ModelInformationEventArgs;
                if (modelInformationEventArgs == null)
                {
                    return;
                }

                int modelId = modelInformationEventArgs.ModelId;

                DataReference modelReference = GetDataReferenceForDSIdAndCellType(modelId, WB2CellType.Model);

                if (modelReference != null)
                {
                    StateHelper.SetCellModified(connectionObject.CallbackContext, modelReference, null, false, null);
                }
            };


            RemotingEventHelper.FrameworkSynchronousEvent(syncHandler);
        }


        /// <summary>
        /// The Physics Type of one or more Environments has been modified.
        /// </summary>
        /// <param name="sender">
        /// The object that fired the event.
        /// </param>
        /// <param name="args">
        /// The event argument.
        /// </param>
        public void OnPhysicsTypeModified(object sender, EventArgs args)
        {
            FrameworkEventHandler asyncHandler = delegate()
            {
                // While any PhysicsValueChangeHelper is alive the event is discarded before its
                // args are read.
                if (_isPhysicsValueChanging)
                {
                    return;
                }

                PhysicsTypeModifiedEventArgs physicsTypeModifiedEventArgs = args as PhysicsTypeModifiedEventArgs;

                if (physicsTypeModifiedEventArgs == null)
                {
                    return;
                }

                DataReference modelReference = connectionObject.GetModelReference(connectionObject.CallbackContext);
                // Pushes the environment's physics types into Workbench for the model container.
                MultiphysicsHelper.UpdateWorkbenchPhysicsForEnvironment(connectionObject.CallbackContext, modelReference.Container, physicsTypeModifiedEventArgs.EnvironmentId, physicsTypeModifiedEventArgs.PhysicsTypeColl);
            };

            RemotingEventHelper.FrameworkAsynchronousEvent(asyncHandler);
        }

        #endregion

        #region Workbench Helper Methods

        /// <summary>
        /// Creates the Simulation workpage with the basic views if missing and activates it;
        /// failures are only traced. ActivateParameterSummaryView does the same.
        /// </summary>
        private void ActivateEDAWorkspace()
        {
            try
            {
                if(!Workspace.WorkpageExists(SimulationWorkpage))
                {
                    Workspace.CreateWorkpage(SimulationWorkpage, Workspace.BasicViews);
                }

                Workspace.ActivateWorkpage(SimulationWorkpage);
            }
            catch (Exception e)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, e.Message);
            }
        }

        private void ActivateParameterSummaryView()
        {
            try
            {
                if (!Workspace.WorkpageExists(SimulationWorkpage))
                {
                    Workspace.CreateWorkpage(SimulationWorkpage, Workspace.BasicViews);
                }

                Workspace.ActivateWorkpage(SimulationWorkpage);
            }
            catch (Exception e)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, e.Message);
            }
        }

        private DataContainerReference GetEngineeringDataContainer()
        {
            DataReference modelReference = GetModelReference();
            if (modelReference != null)
            {
                DataSourceHelper dsHelper = new DataSourceHelper(connectionObject.CallbackContext);
                return dsHelper.GetSourceContainer(modelReference.Container, "Melmedex.EngineeringData.Commands.Addin:Engineering Data", false);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the first engineering data source container where "EngData.GetMaterial"
        /// completes for the given name; a failure is traced and the next container tried. Null
        /// when none succeeds.
        /// </summary>
        private DataContainerReference GetEngineeringDataContainerMatchingMaterialId(string MaterialTrasferId)
        {
            DataReference modelReference = GetModelReference();
            // Requires a model reference, since its Container is read directly.
            DataContainerReference currentContainer = modelReference.Container;

            List<DataContainerReference> edContainerReferences = new List<DataContainerReference>();
            IEnumerable<DataContainerReference> mechanicalEDContainers = ContainerSourceHelper.GetEDSources(connectionObject.CallbackContext, modelReference.Container);
            edContainerReferences.AddRange(mechanicalEDContainers);

            foreach (DataContainerReference engContainerRef in edContainerReferences)
            {
                Output<DataReference> getMaterialOutput = new Output<DataReference>();
                ArgumentDictionary getMaterialCommandArgs = new ArgumentDictionary { { "Container", engContainerRef }, { "Name", MaterialTrasferId }, { "Material", getMaterialOutput } };
                try
                {
                    connectionObject.CallbackContext.InvokeAsync("EngData.GetMaterial", getMaterialCommandArgs).Wait();

                    return engContainerRef;
                }
                catch (Exception ex)
                {
                    AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, ex.ToString());
                }
            }
            return null;
        }

        /// <summary>
        /// Reads each component's container from the new system; any exception is traced and not
        /// rethrown.
        /// </summary>
        private void RefreshCopiedSystem(DataReference system, IProtectedContext context,
            IFullContext cmdContext)
        {
            try
            {
                var components = DataModelHelper.GetProperty<List<DataReference>>(context, system, "Components");
                foreach (DataReference component in components)
                {
                    DataContainerReference componentContainer = DataModelHelper.GetProperty<DataContainerReference>(context, component, "DataContainer");
                }
            }
            catch (Exception copyException)
            {
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, copyException.ToString());
            }
        }

        #endregion

        #region Check GUIDs Helper Methods

        /// <summary>
        /// Get data reference for cell DS ID.
        /// </summary>
        /// <returns>Data reference to the cell in the simulation environment.</returns>
        private DataReference GetDataReferenceForDSIdAndCellType(System.EventArgs eventArgs)
        {
            // The args must be CellStateChangeEventArgs; any other type makes the cast throw
            // InvalidCastException. Returns null only when no connection is set.
            if (connectionObject != null)
            {
                var cellStateChangeEventArgs = (CellStateChangeEventArgs) eventArgs;
                return connectionObject.GetDataReferenceForDSId(cellStateChangeEventArgs.DSId, cellStateChangeEventArgs.CellType);
            }
            return null;
        }

        /// <summary>
        /// Get data reference for cell DS ID.
        /// </summary>
        /// <returns>Data reference to the cell in the simulation environment.</returns>
        /// 
        private DataReference GetDataReferenceForDSIdAndCellType(int DSId, WB2CellType cellType)
        {
            if (connectionObject != null)
            {
                return connectionObject.GetDataReferenceForDSId(DSId, cellType);
            }
            return null;
        }

        private DataReference GetModelReference()
        {
            if (connectionObject != null)
            {
                return connectionObject.GetModelReference(connectionObject.CallbackContext);
            }
            return null;
        }

        /// <summary>
        /// Under a read lock on the static "Schematic" container, returns the first Template whose
        /// name contains the given id as a substring, or null; a short id can therefore match a
        /// longer template name, and enumeration order decides.
        /// </summary>
        private DataReference GetTemplateFromMechanicalName(string templateNameFromMechanical)
        {
            DataContainerReference staticContainer = CurrentContext.AsCommandContext.Project.GetStaticContainer("Schematic");
            using (CurrentContext.AsCommandContext.ContainerReadLock(staticContainer))
            {
                foreach (DataReference templateDataReference in CurrentContext.AsCommandContext.Project.GetDataReferencesByType(staticContainer, "Template"))
                {
                    if (templateDataReference.Name.Contains(templateNameFromMechanical))
                    {
                        return templateDataReference;
                    }
                }
            }
            return null;
        }

        private IEnumerable<DataReference> GetSetupReferences()
        {
            if (connectionObject != null)
            {
                return connectionObject.GetSetupReferences(connectionObject.CallbackContext);
            }
            // Empty list when no connection is set, so callers can enumerate without a null check.
            return new List<DataReference>(); ;
        }
        #endregion

        /// <summary>
        /// True only for a resolved reference whose container state is NoChange; a null reference
        /// counts as not up to date.
        /// </summary>
        private bool CellAlreadyUpToDate(DataReference dr)
        {
            if (dr != null && StateHelper.GetCellState(connectionObject.CallbackContext, dr.Container) == Melmedex.ProjectSchematic.State.NoChange)
            {
                return true;
            }
            return false;
        }

        #endregion
        #region member loggers.
        /// <summary>
        /// Stoppable-operation toggles are forwarded to the connection's FireDisableStoppableAction
        /// and FireEnableStoppableAction.
        /// </summary>
        public void OnDisableStoppableOperation(Object sender, EventArgs eventArgs)
        {
            FrameworkEventHandler asyncHandler = delegate()
            {
                connectionObject.FireDisableStoppableAction();
            };
            RemotingEventHelper.FrameworkAsynchronousEvent(connectionObject, x => new AsynchronousEventHandlerTrackingHelper(x), asyncHandler);
        }

        public void OnEnableStoppableOperation(Object sender, EventArgs eventArgs)
        {
            FrameworkEventHandler asyncHandler = delegate()
            {
                connectionObject.FireEnableStoppableAction();
            };

            RemotingEventHelper.FrameworkAsynchronousEvent(connectionObject, x => new AsynchronousEventHandlerTrackingHelper(x), asyncHandler);
        }

        /// <summary>
        /// Scope marker for asynchronous handlers: constructing it sets the connection's
        /// InAsynchronousEventHandler and disposing it clears it.
        /// </summary>
        private class AsynchronousEventHandlerTrackingHelper : IDisposable
        {
            private readonly Melmedex.Simulation.Core.DataModel.SimulationConnection connection;
            private bool disposed;

            public AsynchronousEventHandlerTrackingHelper(Melmedex.Simulation.Core.DataModel.SimulationConnection connection)
            {
                this.connection = connection;
                this.connection.InAsynchronousEventHandler = true;
            }

            #region IDisposable Members

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Only explicit disposal clears the flag, and only the first time.
            /// </summary>
            private void Dispose(bool disposing)
            {
                if (disposing)
                {
                    if (!this.disposed)
                    {
                        this.connection.InAsynchronousEventHandler = false;
                    }
                }

                disposed = true;
            }

            #endregion
        }
        #endregion
    }
}
