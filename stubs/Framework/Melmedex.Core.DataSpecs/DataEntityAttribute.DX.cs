// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    public partial class DataEntityAttribute
    {
        /// <summary>The feature flag the entity type belongs to.</summary>
        public string Feature { get; set; }
    }
}
