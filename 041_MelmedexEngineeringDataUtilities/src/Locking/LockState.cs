/*
 * Read-only pair of a data container reference and the lock type wanted on it. It can be built
 * from a dictionary entry or from a held DisposableLockInfo. LockHolder takes locks from these and
 * rebuilds them when reporting held locks.
 */
using System.Collections.Generic;
using Melmedex.Core.DataModel.ProjectSystem;
namespace Melmedex.EngineeringData.Utilities.Locking
{
    public class LockState
    {
        internal readonly DataContainerReference ContainerReference;
        internal readonly LockType LockType;

        public LockState(DataContainerReference container, LockType lockType)
        {
            ContainerReference = container;
            LockType = lockType;
        }

        public LockState(KeyValuePair<DataContainerReference, LockType> lockInfo) :
            this(lockInfo.Key, lockInfo.Value)
        {
        }

        public LockState(DisposableLockInfo disposableLockInfo) :
            this(disposableLockInfo.ContainerReference, disposableLockInfo.LockType)
        {
        }
    }
}
