/*
 * Takes a list of container locks through a lock context, keeps each one it acquires on a stack,
 * and releases them when disposed. Each LockState is turned into an IDisposable by the context
 * method matching its lock type, and paired with its state in a DisposableLockInfo.
 * GetLockInfoList reports the held locks back as fresh LockState values. Dispose first invokes the
 * optional pop delegate with this holder and its stack key, then releases the locks. Every access
 * to the stack happens under _classLock.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Melmedex.EngineeringData.Utilities.Locking
{
    public class LockHolder : IDisposable
    {
        /// <summary>
        /// Passed back to the pop delegate on Dispose; the parameterless constructor sets it to the
        /// creating thread's managed thread id.
        /// </summary>
        readonly int _stackKey;
        private readonly LockHelper.PopEDALockHolderDelegate _popDelegate;
        private Stack<DisposableLockInfo> _lockStack = new Stack<DisposableLockInfo>();
        private readonly object _classLock = new object();

        internal LockHolder()
        {
            _stackKey = Thread.CurrentThread.ManagedThreadId;
        }

        internal LockHolder(LockHelper.ContextContainer context, List<LockState> lockStateList, int stackKey,
            LockHelper.PopEDALockHolderDelegate popDelegate = null)
        {
            _stackKey = stackKey;
            _popDelegate = popDelegate;

            // If a lock fails part way through the list, the locks already pushed are released in
            // reverse order and the constructor throws.
            TakeLocks(context, lockStateList);
        }

        internal List<LockState> GetLockInfoList()
        {
            lock (_classLock)
            {
                var retVal = new List<LockState>();
                // Stack ToArray yields items in pop order, so the newest lock comes first: locks
                // taken A then B come back as [B, A].
                foreach (var item in _lockStack.ToArray())
                {
                    retVal.Add(new LockState(item));
                }
                return retVal;
            }
        }

        private void TakeLocks(LockHelper.ContextContainer context, List<LockState> lockStateList)
        {
            lock (_classLock)
            {
                try
                {
                    foreach (var lockInfo in lockStateList)
                    {
                        var disposableObj = GetDisposableLockObject(context, lockInfo);
                        DisposableLockInfo obj = new DisposableLockInfo(disposableObj, lockInfo);
                        _lockStack.Push(obj);
                    }
                }
                catch
                {
                    while (_lockStack.Count > 0)
                    {
                        _lockStack.Pop().Dispose();
                    }
                    throw;
                }
            }
        }

        private IDisposable GetDisposableLockObject(LockHelper.ContextContainer context, LockState state)
        {
            return GetDisposableLockObject(context, state.ContainerReference, state.LockType);
        }

        private IDisposable GetDisposableLockObject(LockHelper.ContextContainer context,
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container, LockType lockType)
        {
            IDisposable disposableObj;

            lock (_classLock)
            {
                // An undefined value reaching here, for example (LockType)2, falls to default and
                // throws before any lock is requested.
                switch (lockType)
                {
                    case LockType.Read:
                        disposableObj = context.ContainerReadLock(container);
                        break;
                    case LockType.Write:
                        disposableObj = context.ContainerWriteLock(container);
                        break;
                    case LockType.Suspend:
                        disposableObj = context.SuspendContainerLock(container);
                        break;
                    default:
                        throw new Exception("Unknown lock type");
                }
            }
            return disposableObj;
        }

        public void Dispose()
        {
            lock (_classLock)
            {
                // The delegate runs before any lock is released, while _classLock is still held.
                _popDelegate?.Invoke(this, _stackKey);
                // Popping releases locks in the reverse order they were taken; a second Dispose
                // finds the stack empty and only invokes the delegate again.
                while (_lockStack.Count > 0)
                {
                    var obj = _lockStack.Pop();
                    obj.Dispose();
                }
            }

        }
    }
}
