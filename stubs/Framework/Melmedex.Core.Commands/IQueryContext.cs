// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.Core.Commands
{
    /// <summary>What a query may do: read the project and invoke commands or queries.</summary>
    public partial interface IQueryContext : IExecutionContext, IReadLockContainer
    {
        IProgressMonitor ProgressMonitor { get; }
        CommandAsyncResult InvokeAsync(ICommandBase command);
        CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, ICommandBase command);
        CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, ICommandBase command);
        CommandAsyncResult InvokeAsync(string name, ArgumentDictionary arguments);
    }
}
