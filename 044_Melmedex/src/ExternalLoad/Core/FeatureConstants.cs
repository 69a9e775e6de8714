namespace Melmedex.ExternalLoad.Core
{
    /// <summary>
    /// Holds the list of constants used in the project
    /// </summary>
    public class FeatureConstants
    {
        /// <summary>
        /// Manifest resource name: it must match the embedded file's namespace-qualified path, or
        /// lookup fails.
        /// </summary>
        public const string FeatureResourceName = "Melmedex.ExternalLoad.Core.ExternalLoad.features.xml";
        public const string EnableUserDefinedUnitSystems = "ExternalLoad.EnableUserDefinedUnitSystems";
    }
}
