// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.Utilities
{
    /// <summary>Runs the container's method of that name (the command its add-in offers for that container's type), in the current context.</summary>
    public partial class InvokeMethodAndWaitProvider : IInvokeMethodAndWaitProvider
    {
        public void InvokeAndWait(DataContainerReference container, string commandName, ArgumentDictionary arguments)
        {
            if (!arguments.ContainsKey("Container")) arguments.Add("Container", container);
            CurrentContext.AsCommandContext.InvokeMethodAndWait(container, commandName, arguments);
        }
    }
}
