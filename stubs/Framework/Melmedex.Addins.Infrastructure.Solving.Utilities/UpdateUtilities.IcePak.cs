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
        /// <summary>Whether the component's solve settings ask for more than one process.</summary>
        public static bool IsExecutionModeParallel(DataContainerReference container, ContainerKey key)
        {
            DataObjectContainer objects = CurrentContext.AsQueryContext.Project.GetContainerObject(container, key);
            ComponentSolveSettingsEntity settings = objects == null ? null : objects.GetDataObjectsByType<ComponentSolveSettingsEntity>().FirstOrDefault();
            return settings != null && settings.NumberOfProcesses > 1;
        }
    }
}
