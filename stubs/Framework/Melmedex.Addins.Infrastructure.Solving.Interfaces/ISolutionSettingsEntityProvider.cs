// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.JobManager.Data;

namespace Melmedex.Addins.Infrastructure.Solving.Interfaces
{
    public interface ISolutionSettingsEntityProvider
    {
        ComponentSolveSettingsEntity SolutionSettings { get; }
        /// <summary>How the component is updated (a JobRunMode).</summary>
        Melmedex.JobManager.Data.JobRunMode UpdateOption { get; }
    }
}
