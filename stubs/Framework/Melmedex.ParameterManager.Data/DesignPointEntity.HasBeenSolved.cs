// Stand-in of the host framework (see README): plain working replacement, written from its callers (018's report images).
using Melmedex.Core.DataSpecs;

namespace Melmedex.ParameterManager.Data
{
    public partial class DesignPointEntity
    {
        /// <summary>Whether the design point was ever updated (its results, e.g. report images, exist), up to date or not.</summary>
        [Spec]
        public bool HasBeenSolved;
    }
}
