// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.Commands
{
    public static partial class ContainerMethodExtensions
    {
        /// <summary>Runs the container's method; commands run at once here, so the result is complete when returned.</summary>
        public static CommandAsyncResult InvokeMethodAsync(this IProtectedContext context, DataContainerReference container, string method, ArgumentDictionary arguments)
        {
            try
            {
                context.InvokeMethodAndWait(container, method, arguments);
                return new CommandAsyncResult(null);
            }
            catch (Exception e)
            {
                return new CommandAsyncResult(e);
            }
        }
    }
}
