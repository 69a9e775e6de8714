// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    /// <summary>Told to a running command when the user asks to cancel it.</summary>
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
