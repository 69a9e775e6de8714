// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;

namespace Melmedex.Core.DataModel
{
    /// <summary>Decides which members of a container type's entities are shown, read-only or hidden: it updates their
    /// specs in the sandbox it is given.</summary>
    public partial interface IApplicabilityEvaluator
    {
        void UpdateApplicability(IApplicabilityEvaluatorSandbox sandbox, IQueryContext context);
    }
}
