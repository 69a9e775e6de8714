// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Commands
{
    public static partial class UpdateComponentCommand
    {
        /// <summary>The update under a progress monitor, the component's upstream first where asked.</summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext parent, Melmedex.Core.ProgressMonitoring.IProgressMonitor monitor,
            DataReference component, bool updateUpstream)
        {
            return InvokeAsync(parent, component, updateUpstream, false);
        }
    }
}
