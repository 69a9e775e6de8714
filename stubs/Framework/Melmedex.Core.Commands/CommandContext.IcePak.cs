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

        /// <summary>False while a DisableRecording scope is open: what runs then is not journaled.</summary>
        public bool IsRecording { get { return recordingDisabled == 0; } }

        private int recordingDisabled;

        public IScopedRecording DisableRecording()
        {
            Interlocked.Increment(ref recordingDisabled);
            return new RecordingScope(this);
        }

        private sealed class RecordingScope : IScopedRecording
        {
            private CommandContext context;

            public RecordingScope(CommandContext context) { this.context = context; }

            public void Dispose()
            {
                if (context != null) Interlocked.Decrement(ref context.recordingDisabled);
                context = null;
            }
        }

        /// <summary>The user's cancel of the command running in this context (the progress dialog's Stop).</summary>
        public void ChangeCancellationStatus(CommandCancellationStatus status)
        {
            EventHandler<CommandCancellationStatusChangedEventArgs> handler = CommandCancellationStatusChanged;
            if (handler != null) handler(this, new CommandCancellationStatusChangedEventArgs(this, status));
        }
    }
}
