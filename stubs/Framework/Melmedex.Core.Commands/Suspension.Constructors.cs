// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Threading;

namespace Melmedex.Core.Commands
{
    public partial class Suspension
    {
        public Suspension() { }

        /// <summary>Suspends until the handle is signalled or the interval (ms) elapses: the stand-in waits in place.</summary>
        public Suspension(WaitHandle resume, int interval) { resume.WaitOne(interval); }
    }
}
