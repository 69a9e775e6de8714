using AddinInfrastructure = Melmedex.Addins.Infrastructure;
namespace Melmedex.Simulation.Core
{
  /// <summary>
  /// Core features.
  /// </summary>
    public class FeatureConstants
    {
        /// <summary>The name of the feature.</summary>
        public const string AIMContactsTransfer = "Mechanical.AIMContactsTransfer";
        /// <summary>The name of the feature.</summary>
        public const string ExternalModelNoGrouping = "Mechanical.ExternalModelNoGrouping";
    }
}
