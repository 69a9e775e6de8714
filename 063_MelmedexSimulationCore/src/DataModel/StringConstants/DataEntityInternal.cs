/*
 * Flat set of string identifiers for internal data entities: parameter kinds, analysis setups with
 * their matching solutions, transfer and connection entities, option entities, and model or mesh
 * properties. Most values repeat their constant name exactly. The exceptions are ParameterObject,
 * the two topology optimization constants and the two setup settings constants. Code compares
 * these strings, so changing a value changes what it matches even when the constant name stays the
 * same.
 */
namespace Melmedex.Simulation.Core.DataModel.StringConstants
{
    public class DataEntityInternal
    {
        public const string DoubleParameter = "DoubleParameter";
        public const string IntegerParameter = "IntegerParameter";
        public const string OutputParameter = "OutputParameter";
        public const string ParameterBase = "ParameterBase";
        public const string StringParameter = "StringParameter";
        /// <summary>
        /// Holds "ParameterAdapter", so a string lookup must use that text; the constant name
        /// ParameterObject does not appear in the value.
        /// </summary>
        public const string ParameterObject = "ParameterAdapter";
        /// <summary>
        /// Setup identifiers. Each one from ElectricSetup to TransientThermalSetup has a
        /// counterpart ending in Solution below, for example ModalSetup and ModalSolution.
        /// </summary>
        public const string ElectricSetup = "ElectricSetup";
        public const string ElectroMechanicalSetup = "ElectroMechanicalSetup";
        public const string HarmonicSetup = "HarmonicSetup";
        public const string LinearBucklingSetup = "LinearBucklingSetup";
        public const string MagnetostaticSetup = "MagnetostaticSetup";
        public const string ModalSetup = "ModalSetup";
        public const string RandomVibrationSetup = "RandomVibrationSetup";
        public const string ResponseSpectrumSetup = "ResponseSpectrumSetup";
        public const string ShapeOptimizationSetup = "ShapeOptimizationSetup";
        public const string StaticStructuralSetup = "StaticStructuralSetup";
        public const string SteadyStateThermalSetup = "SteadyStateThermalSetup";
        public const string TransientStructuralSetup = "TransientStructuralSetup";
        public const string TransientThermalSetup = "TransientThermalSetup";
        public const string ElectricHeatGeneration = "ElectricHeatGeneration";
        public const string ModeShapes = "ModeShapes";
        public const string PreStress = "PreStress";
        public const string ExposedThermalResults = "ExposedThermalResults";
        /// <summary>
        /// Solution identifiers, thirteen in all, in the same order as the setups above.
        /// </summary>
        public const string ElectricSolution = "ElectricSolution";
        public const string ElectroMechanicalSolution = "ElectroMechanicalSolution";
        public const string HarmonicSolution = "HarmonicSolution";
        public const string LinearBucklingSolution = "LinearBucklingSolution";
        public const string MagnetostaticSolution = "MagnetostaticSolution";
        public const string ModalSolution = "ModalSolution";
        public const string RandomVibrationSolution = "RandomVibrationSolution";
        public const string ResponseSpectrumSolution = "ResponseSpectrumSolution";
        public const string ShapeOptimizationSolution = "ShapeOptimizationSolution";
        public const string StaticStructuralSolution = "StaticStructuralSolution";
        public const string SteadyStateThermalSolution = "SteadyStateThermalSolution";
        public const string TransientStructuralSolution = "TransientStructuralSolution";
        public const string TransientThermalSolution = "TransientThermalSolution";
        /// <summary>
        /// Connection, linking, task and transfer identifiers. TransferData here has the same text
        /// as the TransferData class name, but it is only a string.
        /// </summary>
        public const string SimulationConnection = "SimulationConnection";
        public const string LinkingTransferPacketSink = "LinkingTransferPacketSink";
        public const string LinkingTransferPacketSource = "LinkingTransferPacketSource";
        public const string SolutionRSMTask = "SolutionRSMTask";
        public const string TransferData = "TransferData";
        public const string ContainerConnections = "ContainerConnections";
        public const string LegacyDataBaseResumeData = "LegacyDataBaseResumeData";
        public const string SimulationSolutionDataInternal = "SimulationSolutionDataInternal";
        /// <summary>
        /// Its value equals StaticStrings.TopologyOptimization. TopologyOptimizationInternal below
        /// drops the suffix in parentheses, so the two do not match each other in a string
        /// comparison.
        /// </summary>
        public const string TopologyOptimization = "Topology Optimization (MELMEDEX)";
        public const string TopologyOptimizationInternal = "Topology Optimization";
        public const string SimulationSolutionSettings = "SimulationSolutionSettings";
        /// <summary>
        /// These values end in "Type" while the constant names do not.
        /// SimulationStringConstants.szDesignAssessmentSetupSettingsType is defined from
        /// DesignAssessmentSetupSettings, so it carries the same
        /// "DesignAssessmentSetupSettingsType" text.
        /// </summary>
        public const string SimulationSetupSettings = "SimulationSetupSettingsType";
        public const string DesignAssessmentSetupSettings = "DesignAssessmentSetupSettingsType";
        public const string SimulationModelGeneratedMesh = "SimulationModelGeneratedMesh";
        public const string SimulationModelGeneratedPMDB = "SimulationModelGeneratedPMDB";
        public const string SimulationModelGeometryAttachType = "SimulationModelGeometryAttachType";
        /// <summary>
        /// Import and update option entity identifiers, covering CDB import, mesh conversion,
        /// result import, and transfer options for static, modal and ACP data. Each value equals
        /// its name.
        /// </summary>
        public const string CDBImportSettingsEntity = "CDBImportSettingsEntity";
        public const string MeshConversionOptionsEntity = "MeshConversionOptionsEntity";
        public const string SimulationImportOptions = "SimulationImportOptions";
        public const string ACPImportOptions = "ACPImportOptions";
        public const string SimulationImportOptionsForResult = "SimulationImportOptionsForResult";
        public const string StaticOptionsForCdb = "StaticOptionsForCdb";
        public const string StaticUpdateOptionsForCdbTransfer = "StaticUpdateOptionsForCdbTransfer";
        public const string ModalOptionsForCdb = "ModalOptionsForCdb";
        public const string ModalUpdateOptionsForCdbTransfer = "ModalUpdateOptionsForCdbTransfer";
        public const string RBDUpdateOptionsForMechdbTransfer = "RBDUpdateOptionsForMechdbTransfer";
        public const string ModelOutputSettingsForACP = "ModelOutputSettingsForACP";
        /// <summary>
        /// Model assembly, mesh, remote update and physics type identifiers, again spelled exactly
        /// as their names.
        /// </summary>
        public const string GeneralModelAssemblyProperties = "GeneralModelAssemblyProperties";
        public const string UnconsumedModelAssemblyChanges = "UnconsumedModelAssemblyChanges";
        public const string SimulationMeshProperties = "SimulationMeshProperties";
        public const string RemoteUpdateInformationStorage = "RemoteUpdateInformationStorage";
        public const string PhysicsType = "PhysicsType";

    }
}
