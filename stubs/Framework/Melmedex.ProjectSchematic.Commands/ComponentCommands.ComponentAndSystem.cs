// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>The form without a context: it runs in the session's context.</summary>
    public partial class CleanComponentCommand
    {
        public static void InvokeAndWait(DataReference component)
        {
            InvokeAndWait(CurrentContext.AsCommandContext, component);
        }
    }

    /// <summary>The form without a context: it runs in the session's context.</summary>
    public partial class ResetComponentCommand
    {
        public static void InvokeAndWait(DataReference component)
        {
            InvokeAndWait(CurrentContext.AsCommandContext, component);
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
}
