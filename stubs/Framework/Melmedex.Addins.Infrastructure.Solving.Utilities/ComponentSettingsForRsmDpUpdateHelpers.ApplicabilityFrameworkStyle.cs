// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.Solving.Utilities
{
    public static partial class ComponentSettingsForRsmDpUpdateHelpers
    {
        /// <summary>
        /// Sets the applicability of the component's settings for design point updates through the remote solve
        /// manager. The stand-in has no remote solve manager: the settings keep the spec the evaluator built.
        /// </summary>
        public static void UpdateApplicabilityFrameworkStyle(IApplicabilityEvaluatorSandbox sandbox, IQueryContext context, DataEntitySpec spec, DataReference entity)
        {
        }
    }
}
