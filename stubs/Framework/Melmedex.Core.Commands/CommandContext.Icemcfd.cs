// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Threading;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.Commands
{
    public partial class CommandContext
    {
        public IDisposable SuspendContainerLock(DataContainerReference container) { return new SuspendedLock(Project.FindContainer(container)); }

        /// <summary>Leaves the container's monitor as often as this thread holds it; takes it back as often when disposed.</summary>
        private sealed class SuspendedLock : IDisposable
        {
            private readonly object held;
            private int count;

            public SuspendedLock(object held)
            {
                this.held = held;
                while (held != null && Monitor.IsEntered(held))
                {
                    Monitor.Exit(held);
                    count++;
                }
            }

            public void Dispose()
            {
                for (; count > 0; count--) Monitor.Enter(held);
            }
        }
    }
}
