// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Applicability;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.DataSpecs
{
    /// <summary>Decides which members of a container type's entities are shown, read-only or hidden.</summary>
    public interface IApplicabilityEvaluator
    {
        /// <summary>Sets the specs (shown, read-only, hidden members) of the sandbox's entities.</summary>
        void UpdateApplicability(IApplicabilityEvaluatorSandbox sandbox, IQueryContext context);
    }
}
