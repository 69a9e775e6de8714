// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    public partial interface IFullContext
    {
        /// <summary>Queues the operation: it runs on another thread, under the framework's lock.</summary>
        void InvokeOperationAsync(string name, Operation operation);

        /// <summary>Commands run until the result is disposed are not written to the journal.</summary>
        IScopedRecording DisableRecording();
    }
}
