// Stand-in of the host framework (see README): plain working replacement, written from its callers (018's clean and
// refresh operations, which show their own progress monitor).
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.ProjectSchematic.Commands
{
    public partial class CleanComponentCommand
    {
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Component)
        {
            context.InvokeAsync(progressMonitor, new CleanComponentCommand { Component = Component }).Wait();
        }
    }

    public partial class RefreshComponentCommand
    {
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Component)
        {
            context.InvokeAsync(progressMonitor, new RefreshComponentCommand { Component = Component }).Wait();
        }
    }
}
