// Stand-in of the host framework (see README): suspending a container lock, written from the EngineeringData callers.
using System;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.Commands
{
    public partial interface IReadLockContainer
    {
        IDisposable SuspendContainerLock(DataContainerReference container);
    }
}
