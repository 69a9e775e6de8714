// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>Cleans a component: its generated data is dropped, so its container must be updated again.</summary>
    public static partial class CleanComponentCommand
    {
        public static void InvokeAndWait(DataReference component)
        {
            IFullContext context = CurrentContext.AsCommandContext;
            DataContainerReference container = GetContainerForComponentQuery.InvokeAndWait(context, component);
            using (context.ContainerWriteLock(container)) context.Project.SignalModified(container);
        }
    }

    /// <summary>Resets a component to the state of a new one: its container must be updated again.</summary>
    public static partial class ResetComponentCommand
    {
        public static void InvokeAndWait(DataReference component)
        {
            CleanComponentCommand.InvokeAndWait(component);
        }
    }

    /// <summary>Cleans the components of the systems.</summary>
    public static partial class CleanSystemCommand
    {
        public static void InvokeAndWait(List<DataReference> systems)
        {
            foreach (DataReference system in systems)
                foreach (DataReference component in CurrentContext.AsQueryContext.Project.Bind<Melmedex.ProjectSchematic.Data.SystemEntity>(system).Components)
                    CleanComponentCommand.InvokeAndWait(component);
        }
    }

    /// <summary>Refreshes the components of the system, in order.</summary>
    public static partial class RefreshSystemCommand
    {
        public static void InvokeAndWait(DataReference system)
        {
            foreach (DataReference component in CurrentContext.AsQueryContext.Project.Bind<Melmedex.ProjectSchematic.Data.SystemEntity>(system).Components)
                RefreshComponentCommand.InvokeAndWait(CurrentContext.AsCommandContext, component);
        }
    }

    /// <summary>Updates the components of the system, in order.</summary>
    public static partial class UpdateSystemCommand
    {
        public static void InvokeAndWait(DataReference system, bool forceUpdate)
        {
            foreach (DataReference component in CurrentContext.AsQueryContext.Project.Bind<Melmedex.ProjectSchematic.Data.SystemEntity>(system).Components)
                UpdateComponentCommand.InvokeAndWait(component, false);
        }
    }

    /// <summary>Takes a component, and those the system lists after it, out of the system.</summary>
    public static partial class RemoveComponentAndBelowFromSystemCommand
    {
        public static void InvokeAndWait(DataReference component, DataReference system)
        {
            IFullContext context = CurrentContext.AsCommandContext;
            List<DataReference> components = context.Project.Bind<Melmedex.ProjectSchematic.Data.SystemEntity>(system).Components;
            int index = components.IndexOf(component);
            if (index < 0) return;
            for (int i = index; i < components.Count; i++)
            {
                var cell = context.Project.Bind<Melmedex.ProjectSchematic.Data.ComponentEntity>(components[i]);
                cell.System = null;
            }
        }
    }
}
