// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ParameterManager.Data
{
    public partial class ParameterEntity
    {
        /// <summary>The parameter's expression (its value as the user typed it) and the id the expression is known by.</summary>
        [Melmedex.Core.DataSpecs.Spec]
        public string Expression;
        public string ExpressionId;
    }
}
