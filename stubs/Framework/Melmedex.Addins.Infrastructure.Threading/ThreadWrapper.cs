// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Threading;

namespace Melmedex.Addins.Infrastructure.Threading
{
    /// <summary>A background thread running one method.</summary>
    public partial class ThreadWrapper
    {
        private readonly Thread thread;

        public ThreadWrapper(ParameterizedThreadStart method)
        {
            thread = new Thread(Run) { IsBackground = true };
            Method = method;
        }

        protected ParameterizedThreadStart Method { get; private set; }

        /// <summary>Runs the method; its exception is kept for JoinAndRethrow.</summary>
        protected virtual void Run(object argument)
        {
            try { Method(argument); }
            catch (System.Exception e) { Failure = System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e); }
        }

        private System.Runtime.ExceptionServices.ExceptionDispatchInfo Failure { get; set; }

        public bool IsAlive { get { return thread.IsAlive; } }

        public void Start(object argument) { thread.Start(argument); }

        public void Abort() { thread.Abort(); }
    }
}
