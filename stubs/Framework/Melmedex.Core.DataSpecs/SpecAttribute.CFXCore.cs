// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    public partial class SpecAttribute
    {
        /// <summary>The feature flag the property shows under.</summary>
        public string Feature { get; set; }
        /// <summary>The feature flag each option shows under (null: always).</summary>
        public string[] OptionFeatureFlags { get; set; }
    }
}
