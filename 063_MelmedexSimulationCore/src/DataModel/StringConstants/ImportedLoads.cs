/*
 * Two groups of identifiers for imported load data: data type names for solution, setup and output
 * provider sources, then solver type names. Constant names and values do not always line up, so
 * any mapping must use the values.
 */
namespace Melmedex.Simulation.Core.DataModel.StringConstants
{
    /// <summary>
    /// Old data types which are not used anywhere.
    /// These constants are also in the translation file, hence needed for mapping.
    /// </summary>
    public class ImportedLoads
    {
        public const string DataTypeFluentSolution = "FluentSolution";
        public const string DataTypeIcePakResults = "IcePakResults";
        /// <summary>
        /// DataTypeCFXSolutionData holds "CFXSolution", while the legacy constant below holds
        /// "CFXSolutionData".
        /// </summary>
        public const string DataTypeCFXSolutionData = "CFXSolution";
        public const string DataTypeCFXLegacySolutionData = "CFXSolutionData";
        /// <summary>
        /// Holds "MechanicalSolution" rather than its constant name.
        /// </summary>
        public const string DataTypeSimulationSolutionData = "MechanicalSolution";
        public const string DataTypeExternalDataSetup = "ExternalDataSetup";
        public const string DataTypeExternalDataSetupForAqwa = "ExternalDataSetupForAqwa";
        public const string DataTypeExternalDataTraceSetup = "ExternalTraceDataSetup";
        public const string DataTypeExternalDataMaterialFieldDataSetup = "ExternalMaterialFieldDataSetup";
        public const string DataTypePrirezaHeatLoss = "PrirezaHeatLossDataObject";
        public const string DataTypePrirezaForce = "PrirezaForceDataObject";
        public const string DataTypePrirezaForceAndMoment = "PrirezaForceAndMomentDataObject";
        public const string DataTypeExternalDataCdbOutputProvider = "ExternalDataCdbOutputProvider";
        public const string DataTypeExternalModelOutputProvider = "ExternalModelOutputProvider";
        public const string DataTypeExternalTraceOutputProvider = "ExternalDataTraceOutput";
        public const string DataTypeExternalDataMaterialFieldDataOutputProvider = "ExternalDataMaterialFieldDataOutput";
        public const string DataTypeExternalOutputProvider = "ExternalDataOutput";
        public const string DataTypeAIMModelerOutputProvider = "Modeler";  //Kept for backward compatibility.

        /// <summary>
        /// Solver types are not unique: SolverTypeForFluentSolution and
        /// SolverTypeForCFXSolutionData both hold "CFX", so a solver type alone cannot tell those
        /// two sources apart.
        /// </summary>
        public const string SolverTypeForFluentSolution = "CFX";
        public const string SolverTypeForIcePakResults = "Icepak";
        public const string SolverTypeForCFXSolutionData = "CFX";
        /// <summary>
        /// Same text as StaticStrings.Mechanical and the core command namespace.
        /// </summary>
        public const string SolverTypeForSimulationSolutionData = "Mechanical";
        public const string SolverTypeForExternalLoadOutput = "EXTERNAL_FILE";
        public const string SolveTypeForPrireza = "PRIREZA_WB2";
    }
}
