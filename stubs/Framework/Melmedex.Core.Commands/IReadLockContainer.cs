// Stand-in of the host framework: a context that can lock a data container for reading.
using System;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.Commands
{
    public partial interface IReadLockContainer
    {
        IDisposable ContainerReadLock(DataContainerReference container);
    }
}
