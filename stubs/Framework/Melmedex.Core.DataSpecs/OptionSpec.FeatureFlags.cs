// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    public partial class OptionSpec
    {
        /// <summary>The feature flag each option needs (none: every option shown).</summary>
        public string[] OptionFeatureFlags { get; set; }
    }
}
