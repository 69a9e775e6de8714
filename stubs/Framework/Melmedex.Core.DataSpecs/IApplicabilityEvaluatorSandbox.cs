// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.DataSpecs
{
    /// <summary>The entities an evaluation looks at, the state an evaluator keeps for each, and the specs it sets.</summary>
    public partial interface IApplicabilityEvaluatorSandbox
    {
        IEnumerable<DataReference> GetEntitiesByContainerType(string containerType);

        IEnumerable<DataReference> GetEntities();

        bool HasEntityState(DataReference entity);

        void InitializeEntityState(DataReference entity, IQueryContext context);

        IDictionary<string, object> GetEntityState(DataReference entity);

        void SetEntitySpec(DataReference entity, DataEntitySpec spec);
    }
}
