// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces
{
    /// <summary>Starts a command on a container without waiting for it.</summary>
    public interface IInvokeMethodAsyncProvider
    {
        ICommandAsyncResultProvider InvokeAsync(IFullContext context, DataContainerReference container, string commandName, ArgumentDictionary arguments);
    }
}
