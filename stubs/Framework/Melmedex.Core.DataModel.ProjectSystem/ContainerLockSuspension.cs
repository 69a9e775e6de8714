// Stand-in of the host framework (see README): a container lock released for a while, written from its callers.
// Container locks are monitors on the container, re-entrant on one thread: every level this thread holds is
// released and taken again on Dispose.
using System;
using System.Threading;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class ContainerLockSuspension : IDisposable
    {
        private readonly object held;
        private int levels;

        public ContainerLockSuspension(object container)
        {
            held = container;
            while (held != null && Monitor.IsEntered(held))
            {
                Monitor.Exit(held);
                levels++;
            }
        }

        public void Dispose()
        {
            for (; levels > 0; levels--)
                Monitor.Enter(held);
        }
    }
}
