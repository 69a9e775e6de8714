// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    /// <summary>Tells the project that a container's data changed, was refreshed or produced new outputs.</summary>
    public static partial class StateSignaling
    {
        public static void SignalModified(IProtectedContext context, DataContainerReference container)
        {
            context.Project.SignalModified(container);
        }

        public static void SignalRefreshed(IProtectedContext context, DataContainerReference container)
        {
            context.Project.SignalRefreshed(container);
        }

        public static void SignalOutputsGenerated(IProtectedContext context, DataContainerReference container)
        {
            context.Project.SignalOutputsGenerated(container);
        }
    }
}
