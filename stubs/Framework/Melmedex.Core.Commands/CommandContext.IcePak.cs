// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Threading;

namespace Melmedex.Core.Commands
{
    public partial class CommandContext
    {
        public void InvokeOperationAsync(string name, Operation operation)
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    InvokeOperation(name, operation);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("Operation '" + name + "' failed: " + e.Message);
                }
            });
        }

        public event EventHandler<CommandCancellationStatusChangedEventArgs> CommandCancellationStatusChanged;

        /// <summary>The user's cancel of the command running in this context (the progress dialog's Stop).</summary>
        public void ChangeCancellationStatus(CommandCancellationStatus status)
        {
            EventHandler<CommandCancellationStatusChangedEventArgs> handler = CommandCancellationStatusChanged;
            if (handler != null) handler(this, new CommandCancellationStatusChangedEventArgs(this, status));
        }
    }
}
