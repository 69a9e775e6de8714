// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.Solving.Data
{
    public partial class ExpertProperties
    {
        /// <summary>
        /// Sets the applicability of a container's expert properties. The stand-in's expert properties have no
        /// members that depend on other settings, so the spec stays as the evaluator built it.
        /// </summary>
        public static void UpdateApplicabilityFrameworkStyle(IApplicabilityEvaluatorSandbox sandbox, IQueryContext context, DataEntitySpec spec, DataReference entity, string containerKey)
        {
        }
    }
}
