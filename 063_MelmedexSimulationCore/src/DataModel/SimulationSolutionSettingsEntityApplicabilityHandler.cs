/*
 * Supplies, through a static method, the fixed member names UpdateOption, SolveProcessSetting and
 * Queue of SimulationSolutionSettingsEntity as the applicable members. The type spec, object, data
 * and query context arguments are not consulted, so every call returns the same three names.
 */
using System.Collections.Generic;
using System.Linq;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Persistence;

namespace Melmedex.Simulation.Core.DataModel {
    public class SimulationSolutionSettingsEntityApplicabilityHandler {
        public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context) {
            List<string> members = new List<string>
            {
                nameof(SimulationSolutionSettingsEntity.UpdateOption),
                nameof(SimulationSolutionSettingsEntity.SolveProcessSetting),
                nameof(SimulationSolutionSettingsEntity.Queue),
            };

            return members.ToArray();
        }
    }
}
