// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.Utilities
{
    /// <summary>Starts the container's method of that name (the command its add-in offers for that container's type).</summary>
    public partial class InvokeMethodAsyncProvider : IInvokeMethodAsyncProvider
    {
        public ICommandAsyncResultProvider InvokeAsync(IFullContext context, DataContainerReference container, string commandName, ArgumentDictionary arguments)
        {
            if (!arguments.ContainsKey("Container")) arguments.Add("Container", container);
            return new Result(context.InvokeMethodAsync(container, commandName, arguments));
        }

        private sealed class Result : ICommandAsyncResultProvider
        {
            private readonly CommandAsyncResult result;

            public Result(CommandAsyncResult result) { this.result = result; }

            public bool Wait(int millisecondsTimeout, bool exitContext)
            {
                result.Wait();
                return true;
            }
        }
    }
}
