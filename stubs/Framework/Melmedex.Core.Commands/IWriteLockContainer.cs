// Stand-in of the host framework: a context that can lock a data container for writing.
using System;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.Commands
{
    public partial interface IWriteLockContainer
    {
        IDisposable ContainerWriteLock(DataContainerReference container);
    }
}
