// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.JobManager.Data;

namespace Melmedex.Addins.Infrastructure.Solving.Utilities
{
    public static partial class UpdateUtilities
    {
        /// <summary>Whether the component's solve settings ask for more than one process (the add-in names its containers' key).</summary>
        public static bool IsExecutionModeParallel(DataContainerReference container, string key)
        {
            DataObjectContainer objects = CurrentContext.AsQueryContext.Project.GetContainerObject(container, key) as DataObjectContainer;
            ComponentSolveSettingsEntity settings = objects == null ? null : objects.GetDataObjectsByType<ComponentSolveSettingsEntity>().FirstOrDefault();
            return settings != null && settings.NumberOfProcesses > 1;
        }

        /// <summary>
        /// Whether an update of the container waits in the remote solve manager (a pending solver task). The
        /// stand-in has no remote solve manager: an update runs in the foreground and is never pending.
        /// </summary>
        public static bool IsPendingSolverTaskUpdateInProgress(DataContainerReference container, string key)
        {
            return false;
        }
    }
}
