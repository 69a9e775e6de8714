using System.Threading;
using System.Collections.Generic;
using Microsoft.Scripting.Hosting;
using IronPython.Hosting;
using IronPython.Runtime.Exceptions;

namespace Melmedex.ACT.Debugger
{
    /// <summary>
    /// Counts nested SetTrace calls per thread so the engine trace is installed on the first and
    /// cleared on the last.
    /// </summary>
    internal class TraceManager
    {
        /// <summary>
        /// Plain Dictionary; every access is made while holding a lock on it.
        /// </summary>
        private Dictionary<Thread, int> _traceOccurrence;
        private readonly ScriptEngine _engine;
        private readonly TracebackDelegate _tracebackDelegate;

        public TraceManager(ScriptEngine engine, TracebackDelegate tracebackDelegate)
        {
            _traceOccurrence = new Dictionary<Thread, int>();
            _engine = engine;
            _tracebackDelegate = tracebackDelegate;
        }

        /// <summary>
        /// Set the event handling trace per thread for debugging purposes.
        /// </summary>
        /// <remarks>This is a internal counter logic as Python.IronPython does not support multiple threads on tracing.</remarks>
        public void SetTrace()
        {
            var currentThread = Thread.CurrentThread;
            lock (_traceOccurrence)
            if (_traceOccurrence.ContainsKey(currentThread))
            {
                _traceOccurrence[currentThread] += 1;
            }
            else
            {
                // The delegate is installed only on the first call for a thread; nested calls just
                // increment the count.
                _traceOccurrence.Add(currentThread, 1);
                Python.SetTrace(_engine, _tracebackDelegate);
            }
        }

        /// <summary>
        /// Reset the trace to null value for debugging.
        /// </summary>
        /// <remarks>This is a internal counter logic as Python.IronPython does not support multiple threads on tracing.</remarks>
        public void UnsetTrace()
        {
            var currentThread = Thread.CurrentThread;
            // A count of 2 becomes 1; a count of 1 or a thread never set removes the entry and
            // clears the trace.
            lock (_traceOccurrence)
            if (_traceOccurrence.ContainsKey(currentThread) && _traceOccurrence[currentThread] > 1)
            {
                _traceOccurrence[currentThread] -= 1;
            }
            else
            {
                _traceOccurrence.Remove(currentThread);
                // Also runs for a thread with no entry, so an unmatched UnsetTrace still clears
                // tracing.
                Python.SetTrace(_engine, null);
            }
        }
    }
}
