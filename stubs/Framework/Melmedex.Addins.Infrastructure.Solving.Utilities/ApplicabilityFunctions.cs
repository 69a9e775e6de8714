// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Addins.Infrastructure.Solving.Queries;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.JobManager.Data;

namespace Melmedex.Addins.Infrastructure.Solving.Utilities
{
    /// <summary>Conditions the applicability filters and the add-ins test on a container's solve settings.</summary>
    public static partial class ApplicabilityFunctions
    {
        /// <summary>Whether the container's component is updated through the remote solve manager.</summary>
        public static bool IsUpdateOptionRsm(DataObjectContainer container)
        {
            ComponentSolveSettingsEntity settings = BaseGetComponentSolveSettingsQuery.GetComponentSolveSettingsDataObject(CurrentContext.AsQueryContext, container);
            return settings != null && settings.UpdateOption == JobRunMode.UpdateRemote;
        }
    }
}
