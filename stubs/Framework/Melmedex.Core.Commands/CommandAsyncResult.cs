// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Runtime.ExceptionServices;

namespace Melmedex.Core.Commands
{
    /// <summary>The outcome of an invocation. Commands run at once on the caller's thread; Wait rethrows a failure.</summary>
    public partial class CommandAsyncResult
    {
        public CommandAsyncResult(Exception error) { Error = error; }

        public Exception Error { get; private set; }

        public void Wait()
        {
            if (Error != null) ExceptionDispatchInfo.Capture(Error).Throw();
        }
    }
}
