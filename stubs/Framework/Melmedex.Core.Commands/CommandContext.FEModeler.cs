// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    public partial class CommandContext
    {
        public event EventHandler<CommandCancellationStatusChangedEventArgs> CommandCancellationStatusChanged;

        /// <summary>Tells the running command the user asked to cancel it.</summary>
        public void RequestCancellation(CommandCancellationStatus status)
        {
            var handler = CommandCancellationStatusChanged;
            if (handler != null)
                handler(this, new CommandCancellationStatusChangedEventArgs(this, status));
        }
    }
}
