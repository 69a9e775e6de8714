/*
 * Gathers the entity type strings of fourteen data object classes into one internal class. Each
 * field is a const copied from the EntityType constant that its class declares, so its value is
 * fixed when the code is compiled.
 */
namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// The entity types of the data objects that the evaluation container looks for by type, each the one its
    /// data object class declares.
    /// </summary>
    internal static class EntityType
    {
        /// <summary>
        /// Because these fields are const rather than static readonly, each referenced EntityType
        /// must itself be a compile-time constant string. Changing one of those constants changes
        /// the matching field here after a rebuild.
        /// </summary>
        public const string CandidatePoint = CandidatePointDataObject.EntityType;
        public const string CandidatesChart = CandidatesChartDataObject.EntityType;
        public const string ConvergenceCriteriaChart = ConvergenceCriteriaChartDataObject.EntityType;
        public const string ConvergenceCurvesChart = ConvergenceCurvesChartDataObject.EntityType;
        public const string CustomCandidatePoint = CustomCandidatePointDataObject.EntityType;
        public const string GoodnessOfFit = GoodnessOfFitDataObject.EntityType;
        public const string HistoryChart = HistoryChartDataObject.EntityType;
        public const string OptimizationModel = OptimizationModelDataObject.EntityType;
        public const string ParameterRelationshipChart = ParameterRelationshipChartDataObject.EntityType;
        public const string ParameterStatistics = ParameterStatisticsDataObject.EntityType;
        public const string ParametricContext = ParametricContextDataObject.EntityType;
        public const string ParametricTable = ParametricTableDataObject.EntityType;
        public const string ResponsePoint = ResponsePointDataObject.EntityType;
        public const string ResponseSurfaceModel = ResponseSurfaceModelDataObject.EntityType;
    }
}
