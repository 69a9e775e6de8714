/*
 * Gathers string constants used across the meshing data model. DataEntityInternal supplies the
 * entity names used in DataEntity attributes, such as ContainerConnections and
 * SimulationConnection. Other classes hold file type identifiers with readable captions, imported
 * load data types, mesh type names, add-in folder names, a shared container key and file
 * extensions. Apart from that one key, every member is a compile-time constant.
 */
using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Meshing.Core.DataModel.StringConstants
{
    public class DataEntityInternal
    {
        // Connection based parameters
        public const string DoubleParameter = "DoubleParameter";
        public const string IntegerParameter = "IntegerParameter";
        public const string OutputParameter = "OutputParameter";
        public const string ParameterBase = "ParameterBase";
        public const string StringParameter = "StringParameter";
        /// <summary>
        /// The value is "ParameterAdapter", not the member name, so matching on the string must use
        /// that value.
        /// </summary>
        public const string ParameterObject = "ParameterAdapter";

        // Connection class
        public const string SimulationConnection = "SimulationConnection";

        // Geometry and Mesh
        public const string MeshingMesh = "MeshingMesh";

        // Different
        public const string ContainerConnections = "ContainerConnections";
        public const string LegacyDataBaseResumeData = "LegacyDataBaseResumeData";
        public const string MeshingGeneratedMeshOutputProvider = "MeshingGeneratedMeshOutputProvider";
        public const string MeshingImportOptions = "MeshingImportOptions";

        public const string GeneralMeshAssemblyProperties = "GeneralMeshAssemblyProperties";
        public const string MeshProperties = "MeshProperties";
    }

    public class StaticStrings
    {
        /// <summary>
        /// Each file type below is given as a pair: a compact key-like name and a spaced, readable
        /// caption.
        /// </summary>
        public const string Mechanical = "Mechanical";

        // Meshing File Types
        public const string MeshFileType = "MeshFileType";
        public const string MeshDatabaseFiles = "Mesh Database File";

        // Mechanical File Types
        public const string MechanicalFileType = "MechanicalFileType";
        public const string MechanicalDatabaseFiles = "Mechanical Database File";

        // Legacy Mesh And Mechanical File Types
        public const string LegacyMeshFileType = "LegacyMeshFileType";
        public const string LegacyMeshDatabaseFiles = "Importable Mesh File";

        public const string LegacyMechanicalFileType = "LegacyMechanicalFileType";
        public const string LegacyMechanicalDatabaseFiles = "Importable Mechanical File";

        public const string MechanicalTransferFileType = "MechanicalTransferFileType";
        public const string MechanicalDataTransferFiles = "Mechanical Data Transfer File";

        public const string POLYFLOWMeshFiles = "POLYFLOW Mesh File";
        /// <summary>
        /// The value is "PolyflowMsh", which differs from both the member name and the caption
        /// above.
        /// </summary>
        public const string POLYFLOWMeshFileType = "PolyflowMsh";

        // Imported Mesh Type
        public const string ImportedCFX_MeshFileType = "Imported CFX Mesh File Type";
        public const string ImportedCFX_MeshFiles = "Imported CFX Mesh File";

        public const string ImporetedICEM_CFD_MeshFileType = "Imported ICEM CFD Mesh File Type";
        public const string ImporetedICEM_CFD_MeshFiles = "Imported ICEM CFD Mesh File";

        public const string ImportedFLUENT_MeshFileType = "Imported FLUENT Mesh File Type";
        public const string ImportedFLUENT_MeshFiles = "Imported FLUENT Mesh File";

        public const string ImportedPOLYFLOW_MeshFileType = "Imported POLYFLOW Mesh File Type";
        public const string ImportedPOLYFLOW_MeshFiles = "Imported POLYFLOW Mesh File";
    }

    public class ImportedLoads
    {
        // Multi-Trace
        public const string DataTypeExternalDataTraceSetup = "ExternalTraceDataSetup";
        // Single-Trace
        public const string DataTypeExternalDataSetup = "ExternalDataSetup";

        public const string Ecad = "Ecad";
    }

    public class MeshTypes
    {
        public const string CMDBMesh = "CMDBMesh";

        public const string AssemblyFluentMesh = "AssemblyFluentMesh";

        public const string CAERepresentation = "CAERepresentation";

        public const string FluentMesh = "FluentMesh";

        /// <summary>
        /// The value's casing, "POLYFLOWMesh", differs from the member name. String comparisons are
        /// case-sensitive by default.
        /// </summary>
        public const string PolyflowMesh = "POLYFLOWMesh";
    }

    // General Meshing strings it is difficult to categorize
    public partial class MeshingStringConstants
    {
        public const string AddinDirectoryName = "MECH";
        public const string AddinMesh = "MESH";

        /// <summary>
        /// Declared static readonly rather than const because a ContainerKey is an object. It is
        /// created once at type initialization and every reader gets that same instance.
        /// </summary>
        public static readonly ContainerKey szMagicKey = new ContainerKey();

        public const string MechanicalTransferFile = "Mechanical_Transfer_File";
        public const string AddinTaskInfoJobIdKey = "JobId";
        /// <summary>
        /// A relative path using forward slashes, unlike the single folder names above.
        /// </summary>
        public const string AddinsFolder = "Addins/Meshing";
        public const string AddinMigrated = "Meshing";
    }

    public class FileExt
    {
        // Mesh files
        public const string SimCMDB = ".cmdb";
        /// <summary>
        /// Each extension includes its leading dot, the form that Path.GetExtension returns.
        /// </summary>
        public const string SimMshDB = ".mshdb";
        public const string SimMshDBNewDat = ".meshdat";
        public const string Resources = ".engd";
    }
}
