// Missing from the first commit (the EngineeringData command assembly): the name 035's responders give the container locks of 041's LockHelper.
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.EngineeringData.Utilities.Locking;

namespace Melmedex.EngineeringData.Commands
{
    public static class LockingHelper
    {
        public static IDisposable ContainerWriteLockAndGC(IFullContext context, DataContainerReference container)
        {
            return LockHelper.ContainerWriteLockAndGC(context, container);
        }

        public static IDisposable ContainerReadLockAndGC(IReadLockContainer context, DataContainerReference container)
        {
            return LockHelper.ContainerReadLockAndGC(context, container);
        }

        /// <summary>The write lock of the container of the generated chart data.</summary>
        public static IDisposable GraphingContainerWriteLock(IFullContext context)
        {
            return LockHelper.GraphingContainerWriteLock(context);
        }

        public static IDisposable SuspendContainerLockAndGC(IReadLockContainer context, DataContainerReference container)
        {
            return LockHelper.SuspendContainerLockAndGC(context, container);
        }
    }
}
