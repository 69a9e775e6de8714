// Missing from the first commit: the base of every Engineering Data object, written from its callers.
using System;
using System.Collections.Generic;

namespace Melmedex.EngineeringData.Core
{
    [Serializable]
    public abstract partial class EDBaseClass : Melviren.ComponentSystem.IEDBase, IDisposable
    {
        public delegate void DataModifiedHandler(object sender, DataModifiedEventArgs args);

        [field: NonSerialized]
        public event DataModifiedHandler DataModified;

        private bool _suspendUpdateSignal;

        protected EDBaseClass()
        {
            CounterConstruct();
        }

        public uint ID { get; set; }

        protected virtual void CounterConstruct()
        {
        }

        /// <summary>While true, OnDataModified raises no event.</summary>
        public virtual bool SuspendUpdateSignal
        {
            get { return _suspendUpdateSignal; }
            set { _suspendUpdateSignal = value; }
        }

        /// <summary>Turns on or off the passing on of the children's changes; the derived classes say which children.</summary>
        public virtual bool WatchChildren { get; set; }

        public virtual void OnDataModified(DataModifiedEventArgs args)
        {
            if (_suspendUpdateSignal)
                return;
            if (_underlyingChange > 0)
                args.IsUnderlyingDataModified = true;
            if (_batchDepth > 0)
            {
                // Deferred: EndBatchUpdate raises one event for the whole batch.
                _batchPending = args;
                return;
            }
            DataModified?.Invoke(this, args);
        }

        [ThreadStatic]
        private static int _underlyingChange;

        /// <summary>Until the result is disposed, the changes made on this thread are marked as underlying
        /// (derived) data changes.</summary>
        public static IDisposable IsUnderlyingChange()
        {
            _underlyingChange++;
            return new UnderlyingChangeScope();
        }

        private sealed class UnderlyingChangeScope : IDisposable
        {
            private bool _done;

            public void Dispose()
            {
                if (_done)
                    return;
                _done = true;
                _underlyingChange--;
            }
        }

        [NonSerialized]
        private int _batchDepth;
        [NonSerialized]
        private DataModifiedEventArgs _batchPending;

        /// <summary>True between BeginBatchUpdate and the matching EndBatchUpdate.</summary>
        public bool InBatchUpdateMode
        {
            get { return _batchDepth > 0; }
        }

        /// <summary>Holds back change events until the matching EndBatchUpdate; batches nest.</summary>
        public void BeginBatchUpdate()
        {
            _batchDepth++;
        }

        /// <summary>Ends a batch; the outermost end raises the last change held back, if any.</summary>
        public void EndBatchUpdate()
        {
            if (_batchDepth == 0 || --_batchDepth > 0)
                return;
            DataModifiedEventArgs pending = _batchPending;
            _batchPending = null;
            if (pending != null)
                OnDataModified(pending);
        }

        protected virtual void ChildDataMemberModified(object sender, DataModifiedEventArgs args)
        {
            OnDataModified(new DataModifiedEventArgs(sender, args));
        }

        /// <summary>Passes the child's changes on, and has the child watch its own children (one more watcher:
        /// the derived classes count them).</summary>
        protected void AddChildDataMemberToWatch(object child)
        {
            EDBaseClass ed = child as EDBaseClass;
            if (ed == null)
                return;
            ed.DataModified -= ChildDataMemberModified;
            ed.DataModified += ChildDataMemberModified;
            ed.WatchChildren = true;
        }

        protected void RemoveChildDataMemberFromWatchList(object child)
        {
            EDBaseClass ed = child as EDBaseClass;
            if (ed == null)
                return;
            ed.DataModified -= ChildDataMemberModified;
            ed.WatchChildren = false;
        }

        /// <summary>Set once the object is disposed (the GUI's tables drop a disposed table they show).</summary>
        public bool disposed { get; private set; }

        public void Dispose()
        {
            disposed = true;
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
