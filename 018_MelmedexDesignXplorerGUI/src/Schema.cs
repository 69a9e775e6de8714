namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>The entity type names of the design-exploration data model, as the views compare them.</summary>
    internal static class Schema
    {
        public const string _CorrelationMatrixChart = "CorrelationMatrixChart";
        public const string _CorrelationModel = "CorrelationModel";
        public const string _CorrelationScatterChart = "CorrelationScatterChart";
        public const string _DOEModel = "DOEModel";
        public const string _DeterminationMatrixChart = "DeterminationMatrixChart";
        public const string _GoodnessOfFit = "GoodnessOfFit";
        public const string _InputParameter = "InputParameter";
        public const string _OptimizationCriterion = "OptimizationCriterion";
        public const string _OptimizationModel = "OptimizationModel";
        public const string _ParameterRelationship = "ParameterRelationship";
        public const string _ParametricTable = "ParametricTable";
        public const string _ResponseSurfaceModel = "ResponseSurfaceModel";
        public const string _RomBuilder = "RomBuilder";
    }
}

namespace Melmedex.DesignXplorer.GUI
{
    public partial class DXTreeNodeTag
    {
        /// <summary>What became of the outline's selected tag (the source of the data table's synchronization events).</summary>
        public enum DXTreeNodeTagStatus { Selected, Cleared }
    }
}
