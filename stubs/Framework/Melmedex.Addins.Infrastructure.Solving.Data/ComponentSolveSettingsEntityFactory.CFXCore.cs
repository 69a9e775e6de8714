// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Applicability;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic.Update;

namespace Melmedex.Addins.Infrastructure.Solving.Data
{
    public partial class ComponentSolveSettingsEntityFactory
    {
        /// <summary>The add-in solve settings are read-only while a solver task of their container runs.</summary>
        public static ApplicabilityFilter CreateReadOnlyComponentSolveSettingsMembersDuringSolverTaskUpdate()
        {
            return CreateReadOnlyComponentSolveSettingsMembersDuringSolverTaskUpdate("ComponentSolveSettingsForAddin");
        }
    }
}
