// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    /// <summary>A command invoked asynchronously completed (CommandAsyncResult.OnCompletion).</summary>
    public partial class CommandCompletionEventArgs : EventArgs
    {
        public CommandCompletionEventArgs(Exception error) { Error = error; }

        public Exception Error { get; private set; }
    }

    public delegate void CommandCompletionEventHandler(CommandAsyncResult sender, CommandCompletionEventArgs eventArgs);
}
