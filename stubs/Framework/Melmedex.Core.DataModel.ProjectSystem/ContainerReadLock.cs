// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Threading;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    /// <summary>Holds a container for reading until disposed (a monitor on the container, re-entrant on one thread).</summary>
    public partial class ContainerReadLock : IDisposable
    {
        private readonly object held;

        public ContainerReadLock(Project project, DataContainerReference container)
        {
            held = container == null ? null : project.FindContainer(container);
            if (held != null) Monitor.Enter(held);
        }

        public void Dispose()
        {
            if (held != null) Monitor.Exit(held);
        }
    }
}
