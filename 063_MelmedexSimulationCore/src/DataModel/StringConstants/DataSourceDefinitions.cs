// Missing from the first commit: the generated names of the add-in's containers, entities and their properties that
// the code reads by these classes (each value is the name the add-in's own data objects and templates use).
namespace Melmedex.Simulation.Core
{
    /// <summary>
    /// Each container type joins the add-in's namespace prefix and a container name with a colon.
    /// SimulationSolutionContainerType holds the same text as the public
    /// StringConstants.szSimulationSolutionContainerType, and the two are separate literals, so an
    /// edit to one must be copied to the other.
    /// </summary>
    internal static class StandardDataModelObjectNames
    {
        public const string SimulationModelContainerType = "Melmedex.Simulation.Core.Addin:SimulationModel";
        public const string SimulationSetupContainerType = "Melmedex.Simulation.Core.Addin:SimulationSetup";
        public const string SimulationSolutionContainerType = "Melmedex.Simulation.Core.Addin:SimulationSolution";
    }

    /// <summary>
    /// SimulationConnectionDataSource.EntityName and
    /// SimulationInfrastructureDataConstants.DataTypes.SimulationConnection are both defined from
    /// this class's SimulationConnection, so renaming it here changes both at compile time.
    /// </summary>
    internal static class StandardDataObjectNames
    {
        /// <summary>
        /// SimulationSetupCommandConstants.DataTypes.MechanicalModel holds the same text as a
        /// separate literal and does not follow changes made here.
        /// </summary>
        public const string MechanicalModel = "MechanicalModel";
        public const string SimulationConnection = "SimulationConnection";
    }

    internal static class SimulationModelDefinition
    {
        /// <summary>
        /// Type is a compile-time alias of the container type, so it always equals
        /// StandardDataModelObjectNames.SimulationModelContainerType.
        /// </summary>
        public const string Type = StandardDataModelObjectNames.SimulationModelContainerType;
        public const string ModelIdKeyString = "ModelId";
        public const string MeshIdKeyString = "MeshId";

        public static class Props
        {
            /// <summary>
            /// This holds the same text as ModelIdKeyString but is a separate literal, so the two
            /// can drift apart if only one is edited.
            /// </summary>
            public const string ModelId = "ModelId";
        }
    }

    internal static class SimulationSetupDefinition
    {
        public const string Type = StandardDataModelObjectNames.SimulationSetupContainerType;
    }

    internal static class SimulationResultsDefinition
    {
        /// <summary>
        /// Unlike the model and setup types, this is a literal rather than a reference to
        /// StandardDataModelObjectNames. It must stay equal to
        /// StringConstants.szSimulationResultsContainerType, which repeats the same value.
        /// </summary>
        public const string Type = "Melmedex.Simulation.Core.Addin:SimulationResults";
    }

    internal static class SimulationEnvironmentDefinition
    {
        /// <summary>
        /// The text "EnvironmentId" is repeated in EnvironmentBaseObject.PropEnvId,
        /// SimulationSetupCommandConstants.DataTypes.SplattedProperty.EnvironmentId and
        /// AddinDataStrings.SimulationSetup.EnvironmentId, with no shared source.
        /// </summary>
        public const string EnvironmentIdKeyString = "EnvironmentId";
    }

    internal static class SimulationExecutionDefinition
    {
        public const string AnswerSetIdKeyString = "AnswerSetId";
    }

    internal static class SimulationImportOptionsDataSource
    {
        public const string DataSourceName = "SimulationImportOptions";
    }

    internal static class EnvironmentBaseObject
    {
        public const string PropEnvId = "EnvironmentId";
    }

    internal static class SimulationConnectionDataSource
    {
        /// <summary>
        /// This aliases StandardDataObjectNames.SimulationConnection rather than repeating the
        /// text.
        /// </summary>
        public const string EntityName = StandardDataObjectNames.SimulationConnection;
    }

    /// <summary>The parameter adapter entity (DynamicParameterObject) and its members.</summary>
    internal static class ParameterAdapterDataSource
    {
        public const string EntityName = "ParameterAdapter";

        public static class Props
        {
            public const string STR_WB_PARAMETER_ID = "WorkbenchParameterId";
            public const string ACCESS = "Access";
            public const string Type = "Type";
            public const string Name = "Name";
            public const string VALUE = "Value";
            public const string FRAMEWORK_PARAMETER_REFERENCE = "FrameworkParameterReference";
            public const string ExpressionId = "ExpressionId";
            public const string Expression = "Expression";
        }
    }

    /// <summary>The file types and transfer properties of the data the add-in hands to other cells.</summary>
    internal static class TransferMechanicalFileTypeData
    {
        public static class FileType
        {
            public const string StandardMeshFileType = "StandardMeshFileType";
            public const string GeometryFileType = "GeometryFileType";
            public const string ANSYSHDF5Model = "ANSYSHDF5Model";
            public const string SimulationEngineeringData = "SimulationEngineeringData";
            public const string SimulationModelGeneratedMesh = "SimulationModelGeneratedMesh";
            public const string SimulationModelGeneratedPMDB = "SimulationModelGeneratedPMDB";
        }

        public static class MeshFileConstant
        {
            /// <summary>
            /// This has the same value as FileType.SimulationEngineeringData, but the two are kept
            /// as separate literals.
            /// </summary>
            public const string SimulationEngineeringData = "SimulationEngineeringData";
        }

        public static class MeshProperty
        {
            /// <summary>
            /// This key matches the "TransferFile" property name that the generated mesh, PMDB and
            /// setup-file readers pass to GetProperty and SetProperties, so the two must be renamed
            /// together.
            /// </summary>
            public const string TransferFile = "TransferFile";
        }

        public static class ModelSetup
        {
            /// <summary>
            /// These three keys match the property names the generated mesh data object reader and
            /// writer use for TransferFiles, VersionNumber and UnitSystem.
            /// </summary>
            public const string TransferFiles = "TransferFiles";
            public const string VersionNumber = "VersionNumber";
            public const string UnitSystem = "UnitSystem";
        }

        public static class ResultProperty
        {
            public const string Location = "Location";
        }
    }

    internal static class SimulationSetupCommandConstants
    {
        public static class DataTypes
        {
            public const string MechanicalModel = "MechanicalModel";
            public const string MechanicalMeshFile = "MechanicalMeshFile";
            /// <summary>
            /// This has the same value as
            /// FEModelConstants.SimulationFEModelDataTypes.EngineeringData.
            /// </summary>
            public const string EngineeringData = "EngineeringData";
            /// <summary>The properties splatted onto the setup's data.</summary>
            public static class SplattedProperty
            {
                public const string EnvironmentId = "EnvironmentId";
            }
        }
    }

    internal static class CommandConstants
    {
        public static class Data
        {
            public const string File = "File";
            /// <summary>
            /// "AllowMeshing" matches the property key the generated mesh data object reader and
            /// writer use.
            /// </summary>
            public const string AllowMeshing = "AllowMeshing";
            public const string PrototypeUnitSystem = "PrototypeUnitSystem";
        }
    }

    internal static class GeneralCellStates
    {
        public const string AnalysisType = "AnalysisType";
        public const string PhysicsType = "PhysicsType";
        public const string SolverType = "SolverType";
    }

    internal static class SimulationInfrastructureDataConstants
    {
        public static class DataProperties
        {
            /// <summary>
            /// "UptoDate", with this casing, matches the property key of the generated mesh data
            /// object, so a spelling change here breaks that match.
            /// </summary>
            public const string UptoDate = "UptoDate";
        }

        public static class DataTypes
        {
            public const string SimulationConnection = StandardDataObjectNames.SimulationConnection;
        }
    }
}

namespace Melmedex.Simulation.Core
{
    /// <summary>The version of the add-in's data model: that of its latest migration handler.</summary>
    internal static class DataModelVersion
    {
        public static readonly System.Version version = new System.Version(3, 13, 0, 0);
    }
}

namespace Melmedex.Simulation.Core.DataModel.StringConstants
{
    internal static class AddinDataStrings
    {
        public static class Children
        {
            public const string DataContainer = "DataContainer";
        }

        public static class MechanicalModel
        {
            /// <summary>
            /// File holds the same text as CommandConstants.Data.File.
            /// </summary>
            public const string File = "File";
            public const string MeshFile = "MeshFile";
        }

        public static class SimulationSetup
        {
            public const string EnvironmentId = "EnvironmentId";
            public const string SetupOnly = "SetupOnly";
            public const string HasBeenReplaced = "HasBeenReplaced";
        }
    }
}
