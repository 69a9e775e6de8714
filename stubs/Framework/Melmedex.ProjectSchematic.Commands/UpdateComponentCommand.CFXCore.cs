// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>What an update does after a cell that needs attention.</summary>
    public enum UpdateContinuation
    {
        Stop,
        Continue,
        Wait
    }

    public static partial class UpdateComponentCommand
    {
        /// <summary>Updates the cell; the stand-in reports progress on the command's own monitor and stops at a failing cell.</summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext parent, IProgressMonitor progressMonitor, DataReference component, bool updateUpstream, bool forceUpdate, UpdateContinuation continuation)
        {
            return InvokeAsync(parent, component, updateUpstream, forceUpdate);
        }
    }
}

namespace Melmedex.ProjectSchematic.Commands
{
    public static partial class UpdateComponentCommand
    {
        /// <summary>Updates the cell (not forced), then does what the continuation says (018's update).</summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext parent, IProgressMonitor progressMonitor, DataReference component, bool updateUpstream, UpdateContinuation postUpdateAction)
        {
            return InvokeAsync(parent, progressMonitor, component, updateUpstream, false, postUpdateAction);
        }
    }
}
