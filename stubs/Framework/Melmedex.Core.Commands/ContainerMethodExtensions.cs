// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.Commands
{
    public static partial class ContainerMethodExtensions
    {
        /// <summary>Runs the method a container's add-in offers for it (its journaled method), on that container.</summary>
        public static void InvokeMethodAndWait(this IProtectedContext context, DataContainerReference container, string method, ArgumentDictionary arguments)
        {
            if (!arguments.ContainsKey("Container")) arguments["Container"] = container;
            container.InvokeMethodAndWait(context, method, arguments);
        }
    }
}
