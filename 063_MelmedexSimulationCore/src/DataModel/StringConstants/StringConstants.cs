namespace Melmedex.Simulation.Core.DataModel.StringConstants
{
    /// <summary>
    /// Type names, property names and query ids of the Simulation cells and the project schematic
    /// that the GUI add-in reads (the values the core writes and registers).
    /// </summary>
    public class StringConstants
    {
        public const string szSimulationSolutionContainerType = "Melmedex.Simulation.Core.Addin:SimulationSolution";
        public const string szSimulationResultsContainerType = "Melmedex.Simulation.Core.Addin:SimulationResults";
        public const string szSimulationResultsEntityType = StaticStrings.SimulationResults;
        public const string szGetSystemTypeQueryId = "Mechanical.GetSystemType";
        public const string szComponentType = "Component";
        public const string szComponents = "Components";
        public const string szAnalysisTypeShapeOptimization = "ShapeOptimization";
        public const string szAnalysisTypeDesignAssessment = "DesignAssessment";
    }
}
