// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces
{
    /// <summary>Runs a command on a container and waits for it.</summary>
    public interface IInvokeMethodAndWaitProvider
    {
        void InvokeAndWait(DataContainerReference container, string commandName, ArgumentDictionary arguments);
    }
}
