// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.DataSpecs
{
    /// <summary>Decides which members of a container type's entities are shown, read-only or hidden.</summary>
    public interface IApplicabilityEvaluator
    {
        /// <summary>The changed member specs of the container's entities: entity, then member name.</summary>
        Dictionary<DataReference, Dictionary<string, DataSpec>> Evaluate(IQueryContext context, DataContainerReference container);
    }
}
