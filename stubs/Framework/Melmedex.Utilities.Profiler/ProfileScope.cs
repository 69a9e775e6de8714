// Stand-in of the host framework (see README): plain working replacement, written from its callers (031).
using System;
using System.Diagnostics;

namespace Melmedex.Utilities.Profiler
{
    /// <summary>Times a block of code under a name; the time is written to the trace when the scope ends.</summary>
    public sealed class ProfileScope : IDisposable
    {
        private readonly string name;
        private readonly Stopwatch watch = Stopwatch.StartNew();

        public ProfileScope(string name) { this.name = name; }

        public void Dispose()
        {
            watch.Stop();
            Trace.WriteLine(name + ": " + watch.ElapsedMilliseconds + " ms");
        }
    }
}
