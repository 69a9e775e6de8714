// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public partial class CommandContext
    {
        public CommandCancellationStatus CancellationStatus { get; private set; }

        public void SetCommandCancellationStatus(CommandCancellationStatus status) { CancellationStatus = status; }

        /// <summary>A context holds nothing of its own to release.</summary>
        public void Dispose() { }
    }
}
