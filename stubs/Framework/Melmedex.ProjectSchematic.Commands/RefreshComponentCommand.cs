// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>Refreshes a component: the stand-in's schematic marks its container as refreshed.</summary>
    public static partial class RefreshComponentCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference component)
        {
            var container = context.Project.Bind<ComponentEntity>(component).DataContainer;
            using (context.ContainerWriteLock(container))
            {
                context.Project.SignalRefreshed(container);
            }
        }
    }
}
