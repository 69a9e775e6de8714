// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel;

namespace Melmedex.Core.DataSpecs
{
    public partial interface IApplicabilityEvaluatorSandbox
    {
        /// <summary>Marks a property of the entity as invalid (its value is not accepted).</summary>
        void SetEntityPropertyInvalid(DataReference entity, string property);
    }
}
