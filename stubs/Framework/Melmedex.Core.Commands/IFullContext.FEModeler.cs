// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    public partial interface IFullContext
    {
        /// <summary>Raised when the user asks to cancel the running command.</summary>
        event EventHandler<CommandCancellationStatusChangedEventArgs> CommandCancellationStatusChanged;
    }
}
