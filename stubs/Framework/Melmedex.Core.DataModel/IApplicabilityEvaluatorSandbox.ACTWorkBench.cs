// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel
{
    public partial interface IApplicabilityEvaluatorSandbox
    {
        /// <summary>The entities the evaluation looks at.</summary>
        System.Collections.Generic.IEnumerable<DataReference> GetEntities();
        bool HasEntityState(DataReference entity);
        void InitializeEntityState(DataReference entity, IQueryContext context);
        /// <summary>The spec the entity shows (its members' exposure and options).</summary>
        void SetEntitySpec(DataReference entity, DataSpec spec);
        void SetEntityPropertyInvalid(DataReference entity, string property);
    }
}
