// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Addins.Infrastructure.Applicability;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.Solving.Data
{
    public partial class ExpertProperties
    {
        /// <summary>Properties meant for development only are hidden (the stand-in's expert properties have none).</summary>
        public static IEnumerable<ApplicabilityFilter> CreateApplicabilityFilterForDevelopmentOnlyProperties()
        {
            return Enumerable.Empty<ApplicabilityFilter>();
        }

        /// <summary>The expert properties are read-only while a solver task of their container runs.</summary>
        public static ApplicabilityFilter CreateReadOnlyPropertiesDuringSolverTaskUpdate()
        {
            return SolverTaskRunning.ReadOnlyFilter("ExpertProperties", new List<string>());
        }
    }

    public partial class ComponentSolveSettingsEntityFactory
    {
        /// <summary>The solve settings are read-only while a solver task of their container runs.</summary>
        public static ApplicabilityFilter CreateReadOnlyComponentSolveSettingsMembersDuringSolverTaskUpdate(string entityType)
        {
            return SolverTaskRunning.ReadOnlyFilter(entityType, new List<string> { "UpdateOption" });
        }
    }

    /// <summary>Applicability changes of the solve settings entity itself (none beyond the filters).</summary>
    public static partial class SolveSettingsEntityApplicabilityUpdater
    {
        public static void Update(IApplicabilityEvaluatorSandbox sandbox, DataReference solveSettings, IQueryContext context)
        {
        }
    }

    internal static class SolverTaskRunning
    {
        internal static ApplicabilityFilter ReadOnlyFilter(string entityType, List<string> members)
        {
            return new ApplicabilityFilter(entityType,
                o => SolverTask.GetSolverTaskDataObject((DataObjectContainer)o, false) != null,
                (key, entity, state) => CurrentContext.AsQueryContext.Project.GetContainerObject(entity.Container, key),
                s => s.Usage = SpecUsage.Output, members);
        }
    }
}
