// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.Core.Commands
{
    /// <summary>Invoking a query, as the generated query invokers call it (by the argument name "query").</summary>
    public static partial class QueryContextExtensions
    {
        public static CommandAsyncResult InvokeAsync(this IQueryContext context, IQuery query)
        {
            return context.InvokeAsync((ICommandBase)query);
        }

        public static CommandAsyncResult InvokeAsync(this IQueryContext context, InvokeConfiguration invokeConfiguration, IQuery query)
        {
            return context.InvokeAsync(invokeConfiguration, (ICommandBase)query);
        }

        public static CommandAsyncResult InvokeAsync(this IQueryContext context, IProgressMonitor progressMonitor, IQuery query)
        {
            return context.InvokeAsync(progressMonitor, (ICommandBase)query);
        }
    }
}
