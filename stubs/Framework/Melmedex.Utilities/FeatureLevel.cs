// Stand-in of the host framework (see README): how far a feature is released.
namespace Melmedex.Utilities
{
    public enum FeatureLevel
    {
        Release,
        Beta,
        Preview,
        Development,
        Dev = Development,
        FEATURE_DEVELOPMENT = Development,
        FEATURE_BETA = Beta,
        Experimental
    }
}
