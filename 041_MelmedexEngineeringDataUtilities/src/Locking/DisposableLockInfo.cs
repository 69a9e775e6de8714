/*
 * Pairs a disposable lock handle with the container reference and lock type it was taken for, and
 * releases that handle through Dispose. Every getter and Dispose lock the same private object, so
 * a reader sees either the live handle or null once disposal has finished. Dispose clears the
 * handle, so later calls do nothing.
 */
namespace Melmedex.EngineeringData.Utilities.Locking
{
    #region using statements
    using System;
    using Melmedex.Core.DataModel.ProjectSystem;
    #endregion

    public class DisposableLockInfo : IDisposable
    {
        #region Private Fields
        readonly object _classLock = new object();
        private DataContainerReference _containerReference;
        private IDisposable _disposableLockObject;
        private LockType _lockType;
        #endregion
        #region Constructors
        internal DisposableLockInfo(IDisposable lockObject, DataContainerReference container, LockType lockType)
        {
            _containerReference = container;
            _disposableLockObject = lockObject;
            _lockType = lockType;
        }

        /// <summary>
        /// The state supplies the container reference and lock type; a null state throws
        /// NullReferenceException.
        /// </summary>
        internal DisposableLockInfo(IDisposable lockObject, LockState state) : this(lockObject, state.ContainerReference, state.LockType) { }
        #endregion

        #region Internal Properties
        internal DataContainerReference ContainerReference
        {
            get
            {
                lock (_classLock)
                {
                    return _containerReference;
                }
                
            }
        }

        internal IDisposable DisposableLockObject
        {
            get
            {
                lock (_classLock)
                {
                    // Returns null once Dispose has run.
                    return _disposableLockObject;
                }
                
            }
        }

        internal Locking.LockType LockType
        {
            get
            {
                lock (_classLock)
                {
                    return _lockType;
                }
                
            }
        }
        #endregion
        public void Dispose()
        {
            lock (_classLock)
            {
                // A null handle from the constructor is tolerated and nothing is disposed.
                if (_disposableLockObject != null)
                {
                    _disposableLockObject.Dispose();
                }
                _disposableLockObject = null;
            }
           
        }
    }
}
