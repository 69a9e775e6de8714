// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;

namespace Melmedex.Core.DataModel
{
    /// <summary>Helpers of applicability evaluators.</summary>
    public static partial class ApplicabilityEvalutatorHelper
    {
        /// <summary>The spec an entity shows before any evaluator changes it: a copy of its type's spec.</summary>
        public static DataEntitySpec GetBaseApplicableEntitySpec(IApplicabilityEvaluatorSandbox sandbox, DataReference entity, IQueryContext context)
        {
            var spec = context.Project.GetDataObject(entity).TypeSpec as DataEntitySpec;
            return spec == null ? new DataEntitySpec() : spec.Clone();
        }
    }
}
