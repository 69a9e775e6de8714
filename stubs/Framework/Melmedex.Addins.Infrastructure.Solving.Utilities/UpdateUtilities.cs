// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.JobManager.Data;

namespace Melmedex.Addins.Infrastructure.Solving.Utilities
{
    /// <summary>Reads how a component's solve settings say it is updated.</summary>
    public static partial class UpdateUtilities
    {
        public static bool IsUpdateOptionRsm(DataContainerReference container, ContainerKey key)
        {
            return UpdateOption(container, key) == JobRunMode.Remote;
        }

        public static bool IsUpdateOptionPortal(DataContainerReference container, ContainerKey key)
        {
            return UpdateOption(container, key) == JobRunMode.SubmitPortalJob;
        }

        private static JobRunMode UpdateOption(DataContainerReference container, ContainerKey key)
        {
            DataObjectContainer objects = CurrentContext.AsQueryContext.Project.GetContainerObject(container, key);
            ComponentSolveSettingsEntity settings = objects == null ? null : objects.GetDataObjectsByType<ComponentSolveSettingsEntity>().FirstOrDefault();
            return settings == null ? JobRunMode.Foreground : settings.UpdateOption;
        }
    }
}
