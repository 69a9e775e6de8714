// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.Commands
{
    public static partial class QueryContextExtensions
    {
        public static IExecutionContext AsExecutionContext(this IQueryContext context)
        {
            return (IExecutionContext)context;
        }

        /// <summary>Runs the command the container's add-in offers under the method name, on that container.</summary>
        public static void InvokeMethodAndWait(this IQueryContext context, DataContainerReference container, string method, ArgumentDictionary arguments)
        {
            if (!arguments.ContainsKey("Container")) arguments["Container"] = container;
            container.InvokeMethodAndWait(context, method, arguments);
        }
    }
}
