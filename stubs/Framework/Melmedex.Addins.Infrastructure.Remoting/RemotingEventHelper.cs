// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Addins.Infrastructure.Remoting
{
    /// <summary>
    /// Runs work that arrives on remoting threads as framework work. The stand-in has no message loop:
    /// each piece runs at once on the arriving thread, one at a time under one lock.
    /// </summary>
    public static partial class RemotingEventHelper
    {
        private static readonly object FrameworkLock = new object();

        /// <summary>Runs the work; its failure is written out, not returned to the remote caller.</summary>
        public static void FrameworkAsynchronousEvent(FrameworkEventHandler handler)
        {
            try
            {
                FrameworkSynchronousEvent(handler);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Framework event failed: " + e);
            }
        }

        /// <summary>Runs the work and returns its failure to the caller.</summary>
        public static void FrameworkSynchronousEvent(FrameworkEventHandler handler)
        {
            lock (FrameworkLock)
            {
                handler();
            }
        }

        /// <summary>Synchronous while the framework waits in a call to the other process, else asynchronous.</summary>
        public static void FrameworkAutoEvent(bool callOccurring, FrameworkEventHandler handler)
        {
            if (callOccurring)
                FrameworkSynchronousEvent(handler);
            else
                FrameworkAsynchronousEvent(handler);
        }
    }
}
