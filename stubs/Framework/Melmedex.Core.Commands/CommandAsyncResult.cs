// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Runtime.ExceptionServices;

namespace Melmedex.Core.Commands
{
    /// <summary>The outcome of an invocation. Commands run at once on the caller's thread; Wait throws a failure as the command's
    /// failure (CommandFailedException, the cause its inner exception), which its callers catch.</summary>
    public partial class CommandAsyncResult
    {
        public CommandAsyncResult(Exception error) { Error = error; }

        public Exception Error { get; private set; }

        public void Wait()
        {
            if (Error is CommandFailedException) ExceptionDispatchInfo.Capture(Error).Throw();
            if (Error != null) throw new CommandFailedException(Error.Message, Error);
        }
    }
}
