/*
 * Runs queries synchronously. Each helper builds the query with a fresh Output to receive its
 * result, invokes it in a context and waits for it to finish before reading that Output. The
 * parameterless overloads pass the session's query context to the overloads that take a context,
 * while SynchronizeLogQuery always needs a protected context from the caller.
 */
using System.Collections.Generic;
using Melmedex.ACT.Core.Messages;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ACT.WorkBench.Queries
{
    // The invocation helpers of the queries, written the way the generated ones of the other
    // commands are: the query runs in the given context (the session's by default) and its
    // output comes back.

    public partial class GetAllComponetsQuery
    {
        public static IEnumerable<DataReference> InvokeAndWait()
        {
            return InvokeAndWait(CurrentContext.AsQueryContext);
        }

        public static IEnumerable<DataReference> InvokeAndWait(IQueryContext context)
        {
            var query = new GetAllComponetsQuery { Components = new Output<IEnumerable<DataReference>>() };
            // Waiting here means the query has run before Get reads the Output; without the wait
            // the result could be read before the query filled it.
            context.InvokeAsync(query).Wait();
            return query.Components.Get();
        }
    }

    public partial class GetAllSystemsQuery
    {
        public static IEnumerable<DataReference> InvokeAndWait()
        {
            return InvokeAndWait(CurrentContext.AsQueryContext);
        }

        public static IEnumerable<DataReference> InvokeAndWait(IQueryContext context)
        {
            var query = new GetAllSystemsQuery { Systems = new Output<IEnumerable<DataReference>>() };
            context.InvokeAsync(query).Wait();
            return query.Systems.Get();
        }
    }

    public partial class SynchronizeLogQuery
    {
        public static string InvokeAndWait(IProtectedContext context, SynchronizeAction action, LogStatus status, string message)
        {
            // The helper keeps this Output object, because the query writes its result into it and
            // the last line reads it back.
            var command = new SynchronizeLogQuery { Action = action, Status = status, Message = message, Content = new Output<string>() };
            context.InvokeAsync(command).Wait();
            return command.Content.Get();
        }
    }
}
