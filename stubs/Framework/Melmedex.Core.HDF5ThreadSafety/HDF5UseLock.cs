// Stand-in of the host framework (see README): the process-wide lock around HDF5 library calls, re-entrant on
// one thread, held until the result is disposed.
using System;
using System.Threading;

namespace Melmedex.Core.HDF5ThreadSafety
{
    public sealed partial class HDF5UseLock : IDisposable
    {
        private static readonly object gate = new object();
        private bool held;

        private HDF5UseLock()
        {
            Monitor.Enter(gate);
            held = true;
        }

        public static HDF5UseLock LockOnInstance()
        {
            return new HDF5UseLock();
        }

        public void Dispose()
        {
            if (!held) return;
            held = false;
            Monitor.Exit(gate);
        }
    }
}
