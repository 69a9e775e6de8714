/*
 * Holds the fixed names, keys and type strings that identify the Engineering Data containers, plus
 * one shared static container slot. Everything is a compile-time constant or static on a class
 * that cannot be instantiated.
 */
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.EngineeringData.Utilities
{
    /// <summary>
    /// This class contains information about the Engineering Data container. 
    /// This information is necessary to read in the respective containers.
    /// </summary>
    public class EDContainerInfo
    {
        /// <summary>
        /// This is shared across the assembly as one static slot, and it starts as null.
        /// </summary>
        internal static DataObjectContainer _metaContainer = null;

        public const string DefaultName = "Engineering Data";
        public const string Abbreviation = "ENGD";
        public const string NamespaceName = "EngData";
        public const string ProjectContainerKey = "MaterialKey";
        public const string LibraryContainerKey = "EngineeringDataLibrary";
        public const string GeneratedChartDataContainerKey = "EngineeringDataGeneratedChartData";
        public const string CurveFitContainerKey = "EngineeringDataCurveFit";
        public const string FavoriteItemsContainerKey = "EngineeringDataFavoriteItems";

        /// <summary>
        /// The type strings line up one-to-one with the keys above: project, library, generated
        /// chart data, curve fit and favorite items.
        /// </summary>
        public const string ProjectContainerType = "Melmedex.EngineeringData.Commands.Addin:Engineering Data";
        public const string LibraryContainerType = "ignore:Engineering Data Favorite Library";
        public const string GeneratedChartDataContainerType = "ignore:Engineering Data Generated Chart Data Container";
        public const string CurveFitContainerType = "ignore:Engineering Data Curve Fit Container";
        public const string FavoriteItemsContainerType = "ignore:Engineering Data Favorite Items Container";

        public const string ProjectCustomDataKey = "AdaptedEntityMap";

        /// <summary>
        /// The private constructor prevents instances, since every member is static or constant.
        /// </summary>
        private EDContainerInfo()
        {
        }
    }
}
