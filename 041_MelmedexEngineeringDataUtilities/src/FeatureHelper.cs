namespace Melmedex.EngineeringData.Utilities
{
    using Melviren.TabularData;
    using Melmedex.EngineeringData.Material;
    using Melmedex.Utilities;

    /// <summary>
    /// This class can be used to obtain the feature levels and visibility for Engineering Data
    /// items.
    /// </summary>
    public static class FeatureHelper
    {
        /// <summary>
        /// Gets the feature level for the specified material property.
        /// </summary>
        /// <param name="materialProperty">The material property of interest.</param>
        /// <returns>The feature level.</returns>
        public static FeatureLevel FeatureLevel(IMaterialProperty materialProperty)
        {
            // A null property is shown as Preview, but a property without a BETA qualifier is
            // shown as Release.
            return materialProperty == null ? Melmedex.Utilities.FeatureLevel.Preview : FeatureLevel(materialProperty.GetQualifierByName("BETA"));
        }

        /// <summary>
        /// Gets the feature level for the specified material property data.
        /// </summary>
        /// <param name="materialPropertyData">The material property data of interest.</param>
        /// <returns>The feature level.</returns>
        public static FeatureLevel FeatureLevel(IMaterialPropertyData materialPropertyData)
        {
            return materialPropertyData == null ? Melmedex.Utilities.FeatureLevel.Preview : FeatureLevel(materialPropertyData.GetQualifierByName("BETA"));
        }

        /// <summary>
        /// Gets the feature level for the specified qualifier.
        /// </summary>
        /// <param name="betaQualifier">The qualifier of interest.</param>
        /// <returns>The feature level.</returns>
        public static FeatureLevel FeatureLevel(IQualifier betaQualifier)
        {
            if (betaQualifier == null)
            {
                return Melmedex.Utilities.FeatureLevel.Release;
            }

            bool boolValue;
            if (bool.TryParse(betaQualifier.Qualification, out boolValue))
            {
                // The Beta qualifier can be true or false, in which case it indicates whether the property is
                // considered beta level or development level.
                return boolValue ? Melmedex.Utilities.FeatureLevel.Beta : Melmedex.Utilities.FeatureLevel.Development;
            }

            // If the Beta qualifier isn't true/false, we must assume it is referencing a feature definition.
            // Get the feature level from the feature definition.
            return Melmedex.Utilities.Features.Current.GetFeatureState(betaQualifier.Qualification).Level;
        }

        /// <summary>
        /// Returns whether the specified material property should be displayed or not.
        /// </summary>
        /// <param name="materialProperty">The material property or interest.</param>
        /// <returns>True if the property should be displayed; false otherwise.</returns>
        public static bool IsEnabled(IMaterialProperty materialProperty)
        {
            return materialProperty != null && IsEnabled(materialProperty.GetQualifierByName("BETA"));
        }

        /// <summary>
        /// Returns whether the specified material property data should be displayed or not.
        /// </summary>
        /// <param name="materialPropertyData">The material property data or interest.</param>
        /// <returns>True if the property data should be displayed; false otherwise.</returns>
        public static bool IsEnabled(IMaterialPropertyData materialPropertyData)
        {
            return materialPropertyData != null && IsEnabled(materialPropertyData.GetQualifierByName("BETA"));
        }

        /// <summary>
        /// Returns whether the specified qualifier should be displayed or not.
        /// </summary>
        /// <param name="betaQualifier">The qualifier of interest.</param>
        /// <returns>True if the qualifier should be displayed; false otherwise.</returns>
        private static bool IsEnabled(IQualifier betaQualifier)
        {
            if (betaQualifier == null)
            {
                return true;
            }

            string featureName;

            bool betaNode;
            if (bool.TryParse(betaQualifier.Qualification, out betaNode))
            {
                // The Beta qualifier can be true or false, in which case it indicates whether the property is
                // considered beta level or development level.
                featureName = betaNode ? "EngineeringData.BetaFeature" : "EngineeringData.DevelopmentFeature";
            }
            else
            {
                // If the Beta qualifier isn't true/false, we must assume it is referencing a feature definition.
                featureName = betaQualifier.Qualification;
            }

            // Determine whether the feature should be shown or not based on the license and
            // user configuration.
            return Melmedex.Utilities.Features.Current.GetFeatureState(featureName).IsEnabled;
        }
    }
}
