// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.Events;

namespace Melmedex.Core.Commands
{
    public partial interface IFullContext
    {
        /// <summary>Calls the named method of a data object with those of the arguments it takes.</summary>
        void InvokeMethodWithValidArgsAndWait(DataReference reference, string method, ArgumentDictionary arguments);

        /// <summary>Raised when the user interrupts or stops the running command.</summary>
        event EventHandler<CommandCancellationStatusChangedEventArgs> CommandCancellationStatusChanged;
    }
}
