// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    /// <summary>Tells that the user interrupted (Cancelled) or stopped (Aborting) the running command.</summary>
    public partial class CommandCancellationStatusChangedEventArgs : EventArgs
    {
        public CommandCancellationStatusChangedEventArgs(IFullContext context, CommandCancellationStatus status)
        {
            Context = context;
            Status = status;
        }

        public IFullContext Context { get; private set; }
        public CommandCancellationStatus Status { get; private set; }
    }
}
