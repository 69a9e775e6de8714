// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Melmedex.Addins.Infrastructure.Remoting
{
    /// <summary>
    /// Runs work that arrives on remoting threads as framework work, later and in the order it arrived:
    /// one worker thread takes the queued pieces one by one.
    /// </summary>
    public partial class RemotingAsynchronousFifoEventHelper : IDisposable
    {
        private readonly Queue<FrameworkEventHandler> queue = new Queue<FrameworkEventHandler>();
        private Thread worker;
        private bool disposed;

        public void FrameworkAsynchronousFifoEvent(FrameworkEventHandler handler)
        {
            lock (queue)
            {
                if (disposed)
                    return;
                queue.Enqueue(handler);
                if (worker == null)
                {
                    worker = new Thread(Run) { IsBackground = true, Name = "FrameworkFifoEvents" };
                    worker.Start();
                }
                Monitor.PulseAll(queue);
            }
        }

        public void Dispose()
        {
            lock (queue)
            {
                disposed = true;
                Monitor.PulseAll(queue);
            }
        }

        private void Run()
        {
            while (true)
            {
                FrameworkEventHandler next;
                lock (queue)
                {
                    while (queue.Count == 0 && !disposed)
                        Monitor.Wait(queue);
                    if (queue.Count == 0)
                        return;
                    next = queue.Dequeue();
                }
                RemotingEventHelper.FrameworkAsynchronousEvent(next);
            }
        }
    }
}
