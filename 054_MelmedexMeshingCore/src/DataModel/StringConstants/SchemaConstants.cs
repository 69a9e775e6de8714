/*
 * Holds the names of entity types and properties that the meshing code and the shared mechanical
 * file types look up by string. Every member is const, so its value is compiled into each caller,
 * and a changed value takes effect only once those callers are rebuilt.
 */
namespace Melmedex.Meshing.Core.DataModel.StringConstants
{
    /// <summary>
    /// Entity types and property names of the Mesh cell's data model, as the duplicate and replace
    /// operations read them.
    /// </summary>
    public class MeshingSchemaConstants
    {
        /// <summary>
        /// Same text as MeshingStringConstants.SzMechanicalModel and
        /// SimDataModelHelper.szMechanicalModelType. These are separate constants, so editing one
        /// leaves the others unchanged.
        /// </summary>
        public const string szMechanicalModelType = "MechanicalModel";
        public const string szSimulationConnectionType = "SimulationConnection";
        public const string szMeshingGeneratedMeshOutputProvider = "MeshingGeneratedMeshOutputProvider";
        public const string szMeshProperties = "MeshProperties";
        /// <summary>
        /// This value and szMeshingImportOptions equal the literals that
        /// GetGeneralMeshAssemblyProperties and GetMeshingImportOptions return as EntityType. Those
        /// queries do not refer to these constants, so both places have to be kept in step by hand.
        /// </summary>
        public const string szGeneralMeshAssemblyProperties = "GeneralMeshAssemblyProperties";
        public const string szMeshingImportOptions = "MeshingImportOptions";
        /// <summary>
        /// szFile, szMeshFile and szSimulationConnectionType repeat values held in
        /// MeshingStringConstants and StringLiterals as independent constants.
        /// </summary>
        public const string szFile = "File";
        public const string szMeshFile = "MeshFile";
        public const string szACMOFile = "ACMOFile";
        public const string szPMDBFile = "PMDBFile";
        public const string szSource = "Source";
    }

    /// <summary>
    /// File types and file properties the Mesh cell shares with the mechanical cells.
    /// </summary>
    public class MechanicalSchemaConstants
    {
        public const string szGeometryFileType = "GeometryFileType";
        public const string szStandardMeshFileType = "StandardMeshFileType";
        /// <summary>
        /// Same value as MeshingStringConstants.SzLocation and StringLiterals.Location.
        /// </summary>
        public const string szLocation = "Location";
    }

    public partial class MeshingStringConstants
    {
        public const string SzMechanicalModel = "MechanicalModel";
        public const string SzMechanicalMesh = "MechanicalMesh";
        public const string SzSimulationConnection = "SimulationConnection";
        public const string SzContainerConnections = "ContainerConnections";
        public const string SzSimulationMeshProperties = "SimulationMeshProperties";
        public const string SzCaption = "Caption";
        public const string SzModelId = "ModelId";
        public const string SzPrototypeId = "PrototypeId";
        public const string SzMeshId = "MeshId";
        public const string SzFile = "File";
        public const string SzMeshFile = "MeshFile";
        public const string SzFilePath = "FilePath";
        public const string SzLocation = "Location";
        public const string SzAttentionRequired = "AttentionRequired";
        public const string SzAttachType = "AttachType";
        public const string SzSaveMeshFileInSeparateFile = "SaveMeshFileInSeparateFile";
        public const string SzUniqueSystemDirectoryName = "UniqueSystemDirectoryName";
        public const string SzAcquireDataConnection = "AcquireDataConnection";
    }
}
