// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities
{
    public partial class Features
    {
        /// <summary>The mark shown after the name of a feature of that level ("(Beta)"); none for released ones.</summary>
        public static string GetFeatureLevelString(FeatureLevel level)
        {
            switch (level)
            {
                case FeatureLevel.Release: return string.Empty;
                case FeatureLevel.Beta: return "(Beta)";
                case FeatureLevel.Preview: return "(Preview)";
                case FeatureLevel.Development: return "(Development)";
                default: return "(" + level + ")";
            }
        }
    }
}
