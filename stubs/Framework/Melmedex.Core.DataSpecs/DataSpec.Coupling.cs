// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    public partial class DataSpec
    {
        /// <summary>Saved with the project.</summary>
        public bool IsPersistent { get; set; }

        /// <summary>The same in every design point.</summary>
        public bool IsDesignPointInvariant { get; set; }
    }
}
