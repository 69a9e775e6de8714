// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Interfaces;

namespace Melmedex.Addins.Infrastructure.Solving.Sec
{
    /// <summary>An add-in that adds its own input data to the solver's start.</summary>
    public interface ICustomizeSecInput
    {
        void AddAdditionalSecInputs(SolverTask task, SolverTaskStartTag startTag, AddinSecInputWriter secInputWriter, ISolutionSettingsEntityProvider solutionSettings, ExpertProperties expertProperties, IUadpInformationProvider uadpInformation);
    }
}
