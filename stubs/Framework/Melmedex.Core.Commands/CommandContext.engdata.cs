// Stand-in of the host framework (see README): suspending a container lock, written from the EngineeringData callers.
using System;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.Commands
{
    public partial class CommandContext
    {
        /// <summary>Releases the container lock this thread holds until the result is disposed.</summary>
        public IDisposable SuspendContainerLock(DataContainerReference container)
        {
            return new ContainerLockSuspension(container == null ? null : Project.FindContainer(container));
        }
    }
}
