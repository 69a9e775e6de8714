// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataSpecs;

namespace Melmedex.ParameterManager.Data
{
    public partial class ParameterEntity
    {
        [Spec]
        public ExpressionType ExpressionType;

        /// <summary>The physical quantity the parameter's values are of.</summary>
        [Spec]
        public string QuantityName;
    }
}
