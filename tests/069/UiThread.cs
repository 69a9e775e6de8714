using System;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Melmedex.Tests.P069
{
    /// <summary>
    /// Runs test bodies that open windows on one thread, as a program's windows live on its one UI
    /// thread; Mono's Windows Forms does not stand windows made on many threads.
    /// </summary>
    public static class UiThread
    {
        private static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();

        static UiThread()
        {
            Thread thread = new Thread(() => { foreach (Action action in Work.GetConsumingEnumerable()) action(); });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action body)
        {
            Exception failure = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                Work.Add(() =>
                {
                    try { body(); }
                    catch (Exception e) { failure = e; }
                    finally
                    {
                        // Windows' drawing objects are let go here, while no window work runs.
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                        done.Set();
                    }
                });
                done.Wait();
            }
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
        }
    }
}
