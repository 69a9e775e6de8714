// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.DataModel
{
    /// <summary>The entities an applicability evaluation looks at, and the specs it sets on them.</summary>
    public partial interface IApplicabilityEvaluatorSandbox
    {
        IEnumerable<DataReference> GetEntitiesByContainerType(string containerType);
    }
}
