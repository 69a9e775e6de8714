// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Threading;

namespace Melmedex.Utilities
{
    /// <summary>Hands out increasing time stamps; Top is the last one handed out.</summary>
    public class TimeStampProvider
    {
        private long _top;

        public TimeStampProvider() { }

        /// <summary>A provider whose next stamp follows the one given.</summary>
        public TimeStampProvider(long top) { _top = top; }

        public long Top => Interlocked.Read(ref _top);

        public long Next()
        {
            return Interlocked.Increment(ref _top);
        }
    }
}
