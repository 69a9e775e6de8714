// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataSpecs;

namespace Melmedex.ParameterManager.Data
{
    public partial class DesignPointEntity
    {
        /// <summary>Whether the project's results are those of this design point's parameters.</summary>
        [Spec]
        public bool IsUpToDate;
    }
}
