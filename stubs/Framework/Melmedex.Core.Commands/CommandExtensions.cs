// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.Core.Commands
{
    public static partial class CommandExtensions
    {
        /// <summary>Runs the command in the context, reporting to the monitor.</summary>
        public static CommandAsyncResult InvokeAsync(this ICommandBase command, IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, command);
        }
    }
}
