namespace Melmedex.ExternalLoad.Common.DataModel
{
    using System;
    using Melmedex.ExternalLoad.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// Load import/export constants.
    /// These are the different file types for input and ouput of data.
    /// Add these names to the Defines.xml file.
    /// </summary>
    public static partial class ExternalLoadConstants
    {
        /// <summary>
        /// The load core command namespace
        /// </summary>
        public const string LoadCoreCommandNamespace = "ExternalLoad";

        /// <summary>
        /// The model core command namespace
        /// </summary>
        public const string ModelCoreCommandNamespace = "ExternalModel";

        /// <summary>
        /// The directory name for ELD addin
        /// </summary>
        public const string AddinDirectoryName = "ELD";

        /// <summary>
        /// The external load
        /// </summary>
        public const string AddinExternalLoad = "ExternalLoad";

        /// <summary>
        /// Not used for spreadsheet support.
        /// </summary>
        public const string NotUsed = "Not Used";

        /// <summary>
        /// Unknown type.
        /// </summary>
        public const string Unknown = "Unknown";

        /// <summary>
        /// Default type for spreadsheet support.
        /// </summary>
        public const string Xcoordinate = "X Coordinate";

        /// <summary>
        /// Default type for spreadsheet support.
        /// </summary>
        public const string Ycoordinate = "Y Coordinate";

        /// <summary>
        /// Default type for spreadsheet support.
        /// </summary>
        public const string Zcoordinate = "Z Coordinate";

        /// <summary>
        /// Default type for spreadsheet support.
        /// </summary>
        public const string NodeId = "Node ID";

        /// <summary>
        /// Default type for spreadsheet support.
        /// </summary>
        public const string ElementId = "Element ID";

        /// <summary>
        /// Default type for spreadsheet support.
        /// </summary>
        public const string Temperature = "Temperature";

        /// <summary>
        /// Default type for spreadsheet support.
        /// </summary>
        public const string Pressure = "Pressure";

        /// <summary>
        /// Default type for spreadsheet support.
        /// </summary>
        public const string HeatTransferCoefficient = "Heat Transfer Coefficient";

        /// <summary>
        /// Default type for spreadsheet support.
        /// </summary>
        public const string Displacement = "Displacement";

        /// <summary>
        /// Default type for spreadsheet support.
        /// </summary>
        public const string Thickness = "Thickness";

        /// <summary>
        /// Default type for spreadsheet support.
        /// </summary>
        public const string HeatFlux = "Heat Flux";

        /// <summary>
        /// Default type for spreadsheet support.
        /// </summary>
        public const string HeatGeneration = "Heat Generation";

        /// <summary>
        /// Default type for spreadsheet support.
        /// </summary>
        public const string HeatRate = "Heat Rate";

        /// <summary>
        /// Default type for spreadsheet support.
        /// </summary>
        public const string Force = "Force";

        /// <summary>
        /// Default type for spreadsheet support.
        /// </summary>
        public const string Velocity = "Velocity";

        /// <summary>
        /// Default type for spreadsheet support.
        /// </summary>
        public const string Stress = "Stress";

        /// <summary>
        /// Default type for spreadsheet support.
        /// </summary>
        public const string Strain = "Strain";

        /// <summary>
        /// Default type for spreadsheet support.
        /// </summary>
        public const string BodyForceDensity = "Body Force Density";

        /// <summary>
        /// Length is required for complying with the Schema
        /// </summary>
        public const string LengthQuantityType = "Length";

        /// <summary>
        /// UnitSystem is required for complying with the Schema
        /// </summary>
        public const string UnitSystemType = "UnitSystem";

        /// <summary>
        /// Temperature is required for complying with the Schema
        /// </summary>
        public const string TemperatureQuantityType = "Temperature";

        /// <summary>
        /// Pressure is required for complying with the Schema
        /// </summary>
        public const string PressureQuantityType = "Pressure";

        /// <summary>
        /// HeatTransferCoefficient is required for complying with the Schema
        /// </summary>
        public const string HeatTransferCoefficientQuantityType = "Heat Transfer Coefficient";

        /// <summary>
        /// Angle is required for complying with the Schema
        /// </summary>
        public const string AngleQuantityType = "Angle";

        /// <summary>
        /// Displacement is required for complying with the Schema
        /// </summary>
        public const string DisplacementQuantityType = "Length";

        /// <summary>
        /// Thickness is required for complying with the Schema
        /// </summary>
        public const string ThicknessQuantityType = "Length";

        /// <summary>
        /// HeatFlux is required for complying with the Schema
        /// </summary>
        public const string HeatFluxQuantityType = "Heat Flux";

        /// <summary>
        /// HeatGeneration is required for complying with the Schema
        /// </summary>
        public const string HeatGenerationQuantityType = "Heat Generation";

        /// <summary>
        /// HeatRate is required for complying with the Schema
        /// </summary>
        public const string HeatRateQuantityType = "Heat Rate";

        /// <summary>
        /// Force is required for complying with the Schema
        /// </summary>
        public const string ForceQuantityType = "Force";

        /// <summary>
        /// Velocity is required for complying with the Schema
        /// </summary>
        public const string VelocityQuantityType = "Velocity";

        /// <summary>
        /// Stress is required for complying with the Schema
        /// </summary>
        public const string StressQuantityType = "Stress";

        /// <summary>
        /// Strain is required for complying with the Schema
        /// </summary>
        public const string StrainQuantityType = "Strain";

        /// <summary>
        /// BodyForceDensity is required for complying with the Schema
        /// </summary>
        public const string BodyForceDensityQuantityType = "Specific Weight";

        /// <summary>
        /// Temperature prefix used in Quantity Injection
        /// </summary>
        public const string TemperaturePrefix = "Temperature";

        /// <summary>
        /// Pressure prefix used in Quantity Injection
        /// </summary>
        public const string PressurePrefix = "Pressure";

        /// <summary>
        /// HTC prefix used in Quantity Injection
        /// </summary>
        public const string HeatTransferCoefficientPrefix = "HTC";

        /// <summary>
        /// Displacement prefix used in Quantity Injection
        /// </summary>
        public const string DisplacementPrefix = "Displacement";

        /// <summary>
        /// Thickness prefix used in Quantity Injection
        /// </summary>
        public const string ThicknessPrefix = "Thickness";

        /// <summary>
        /// HeatFlux prefix used in Quantity Injection
        /// </summary>
        public const string HeatFluxPrefix = "HeatFlux";

        /// <summary>
        /// HeatGeneration prefix used in Quantity Injection
        /// </summary>
        public const string HeatGenerationPrefix = "HeatGeneration";

        /// <summary>
        /// HeatRate prefix used in Quantity Injection
        /// </summary>
        public const string HeatRatePrefix = "HeatRate";

        /// <summary>
        /// Force prefix used in Quantity Injection
        /// </summary>
        public const string ForcePrefix = "Force";

        /// <summary>
        /// Velocity prefix used in Quantity Injection
        /// </summary>
        public const string VelocityPrefix = "Velocity";

        /// <summary>
        /// Stress prefix used in Quantity Injection
        /// </summary>
        public const string StressPrefix = "Stress";

        /// <summary>
        /// Strain prefix used in Quantity Injection
        /// </summary>
        public const string StrainPrefix = "Strain";

        /// <summary>
        /// BodyForceDensity prefix used in Quantity Injection
        /// </summary>
        public const string BodyForceDensityPrefix = "Body Force Density";

        /// <summary>
        /// Delimited text file type.
        /// </summary>
        public const string TextFileType = "TextFileType";

        /// <summary>
        /// CSV file format type.
        /// </summary>
        public const string CSVFileType = "CSVFileType";

        /// <summary>
        /// CDB file type.
        /// </summary>
        public const string CDBFileType = "CDBFileType";

        /// <summary>
        /// ANF file type.
        /// </summary>
        public const string ANFFileType = "ANFFileType";

        /// <summary>
        /// TGZ file type.
        /// </summary>
        public const string TGZFileType = "TGZFileType";

        /// <summary>
        /// BRD file type.
        /// </summary>
        public const string BRDFileType = "BRDFileType";

        /// <summary>
        /// MCM file type.
        /// </summary>
        public const string MCMFileType = "MCMFileType";

        /// <summary>
        /// SIP file type.
        /// </summary>
        public const string SIPFileType = "SIPFileType";

        /// <summary>
        /// BOOL file type.
        /// </summary>
        public const string BOOLFileType = "BOOLFileType";

        /// <summary>
        /// COND file type.
        /// </summary>
        public const string CONDFileType = "CONDFileType";

        /// <summary>
        /// ICEMCFD Mesh file type.
        /// </summary>
        public const string ICEMCFDMeshFileType = "ICEMCFDMeshFileType";

        /// <summary>
        /// Fluent Mesh file type.
        /// </summary>
        public const string FluentMeshFileType = "FluentMeshFileType";

        /// <summary>
        /// Fluent Case file type.
        /// </summary>
        public const string FluentCaseFileType = "FluentCaseFileType";

        /// <summary>
        /// Nastran Bulk Data file type.
        /// </summary>
        public const string NastranBulkDataFileType = "NastranBulkDataFileType";

        /// <summary>
        /// Nastran Data file type.
        /// </summary>
        public const string NastranDataFileType = "NastranDataFileType";

        /// <summary>
        /// Nastran File file type.
        /// </summary>
        public const string NastranFileType = "NastranFileType";

        /// <summary>
        /// Nastran Results file type.
        /// </summary>
        public const string NastranResultsFileType = "NastranResultsFileType";

        /// <summary>
        /// The name for the new user-facing input file type.
        /// </summary>
        public const string AbaqusInputFileType = "AbaqusInputFileType";

        /// <summary>
        /// The name for the new user-facing input file type.
        /// Note: There is no support for this type in IMPORT, but to
        /// express the many-to-one nature to the users, it is being
        /// added here. It will silently convert to MelmedexInputFile or AbaqusInputFile
        /// upon import into the application.
        /// </summary>
        public const string AbaqusIncludeFileType = "AbaqusIncludeFileType";

        /// <summary>
        /// The name for the new user-facing output file type.
        /// Note: There is no support for this type in IMPORT, but to
        /// express the many-to-one nature to the users.
        /// It will silently convert to MelmedexOutputFile or AbaqusOutputFile
        /// upon import into the application.
        /// </summary>
        public const string AbaqusOutputFileType = "AbaqusOutputFileType";

        /// <summary>
        /// The name for the new user-facing results file type.
        /// </summary>
        public const string AbaqusResultsFileType = "AbaqusResultsFileType";

        /// <summary>
        /// FEModelerParsedOutput file type.
        /// </summary>
        public const string FEModelerParsedOutputFileType = "FECDBType";

        /// <summary>
        /// AXDT file type.
        /// </summary>
        public const string AXDTFileType = "AXDTFileType";

        /// <summary>
        /// External Load input summary info type
        /// </summary>
        public const string InfoFileType = "InfoFileType";

        /// <summary>
        /// External Load
        /// </summary>
        public const string ExternalLoadFileType = "ExternalLoadFileType";

        /// <summary>
        /// External Load Output XML file
        /// </summary>
        public const string ExternalLoadOuputXmlFileType = "ExternalLoadOuputXmlFileType";

        /// <summary>
        /// External Load Trace Output XML file
        /// </summary>
        public const string ExternalLoadTraceOuputXmlFileType = "ExternalLoadTraceOuputXmlFileType";

        /// <summary>
        /// LS-DYNA file type.
        /// </summary>
        public const string LSDYNAInputFileType = "LSDYNAInputFileType";

        /// <summary>
        /// Txt file extension.
        /// </summary>
        public const string TxtExtension = ".txt";

        /// <summary>
        /// Csv file extension.
        /// </summary>
        public const string CsvExtension = ".csv";

        /// <summary>
        /// CDB file extension.
        /// </summary>
        public const string CdbExtension = ".cdb";

        /// <summary>
        /// Fluent Mesh file extension.
        /// </summary>
        public const string UnsExtension = ".uns";

        /// <summary>
        /// ICEMCFD Mesh file extension.
        /// </summary>
        public const string MshExtension = ".msh";

        /// <summary>
        /// Fluent Case file extension.
        /// </summary>
        public const string CasExtension = ".cas";

        /// <summary>
        /// Nastran Bulk Data file extension.
        /// </summary>
        public const string BdfExtension = ".bdf";

        /// <summary>
        /// Nastran Data file extension.
        /// </summary>
        public const string DatExtension = ".dat";

        /// <summary>
        /// Nastran file extension.
        /// </summary>
        public const string NasExtension = ".nas";

        /// <summary>
        /// Nastran file extension.
        /// </summary>
        public const string Op2Extension = ".op2";

        /// <summary>
        /// The input file extension.
        /// </summary>
        public const string InpExtension = ".inp";

        /// <summary>
        /// The input file extension.
        /// </summary>
        public const string IncExtension = ".inc";

        /// <summary>
        /// The odb file extension.
        /// </summary>
        public const string OdbExtension = ".odb";

        /// <summary>
        /// The fil file extension.
        /// </summary>
        public const string FilExtension = ".fil";

        /// <summary>
        /// Axdt file extension.
        /// </summary>
        public const string AxdtExtension = ".axdt";

        /// <summary>
        /// Tgz file extension.
        /// </summary>
        public const string TgzExtension = ".tgz";

        /// <summary>
        /// Anf file extension.
        /// </summary>
        public const string AnfExtension = ".anf";

        /// <summary>
        /// Brd file extension.
        /// </summary>
        public const string BrdExtension = ".brd";

        /// <summary>
        /// Mcm file extension.
        /// </summary>
        public const string McmExtension = ".mcm";

        /// <summary>
        /// Sip file extension.
        /// </summary>
        public const string SipExtension = ".sip";

        /// <summary>
        /// Xml file extension.
        /// </summary>
        public const string XmlExtension = ".xml";

        /// <summary>
        /// Info file extension.
        /// </summary>
        public const string InfoExtension = ".info";

        /// <summary>
        /// Bool file extension.
        /// </summary>
        public const string BoolExtension = ".bool";

        /// <summary>
        /// COND file extension.
        /// </summary>
        public const string CondExtension = ".cond";

        /// <summary>
        /// The FEOutputFile Extension.
        /// </summary>
        public const string FEOutputExtension = ".fecdb";

        /// <summary>
        /// Defines contant for LS-DYNA file extension.
        /// </summary>
        public const string KExtension = ".k";

        /// <summary>
        /// The external load data file name.
        /// </summary>
        public const string ExternalLoadDataFile = "external_load_data.xml";

        /// <summary>
        /// The external load trace data file name.
        /// </summary>
        public const string ExternalLoadTraceDataFile = "external_load_trace_data.xml";

        /// <summary>
        /// The external load material field data file name.
        /// </summary>
        public const string ExternalLoadMaterialFieldDataFile = "external_load_material_field_data.xml";

        /// <summary>
        /// The external model data file name.
        /// </summary>
        public const string ExternalModelDataFile = "external_model_data.xml";

        /// <summary>
        /// The data section header
        /// </summary>
        public const string DataSectionHeader = "[Data]";

        /// <summary>
        /// The face data section header.
        /// </summary>
        public const string FaceDataSectionHeader = "[Face Data]";

        /// <summary>
        /// The image string for an external data component.
        /// </summary>
        public const string ExternalDataImage = "setup";

        /// <summary>
        /// The image string for an external model component.
        /// </summary>
        public const string ExternalModelImage = "setup";

        /// <summary>
        /// The name of the tab containing all the setup component of External Data
        /// </summary>
        public const string ExternalDataDefaultTabName = "External Data";

        /// <summary>
        /// The name of the tab containing all the setup component of External Model
        /// </summary>
        public const string ExternalModelDefaultTabName = "External Model";

        /// <summary>
        /// The number of format types
        /// </summary>
        public const int FormatTypesCount = 4;

        /// <summary>
        /// All files filter - t hese values are bit masks.
        /// </summary>
        public const int AllFilesFilter = (1 << 2);

        /// <summary>
        /// Lower limit for the value of StartImportAtLine
        /// </summary>
        public const int StartImportAtLineLowerLimit = 1;

        /// <summary>
        /// The data model version
        /// </summary>
        internal static Version DataModelVersion = new Version(18, 2, 0, 0);

        /// <summary>
        /// Number of lines to preview.
        /// </summary>
        internal static int LinesToPreview = 10;

        /// <summary>
        /// Defines the ExternalLoad specific names
        /// This is the name of the command for transfering CDB data from 
        /// ExternalData to an Setup component.
        /// </summary>
        internal static string ExternalDataToModelForCdbTransfer = "ExternalDataToModelForCdb";

        /// <summary>
        /// Cdb transfer name
        /// This is the name of the command for transfering CDB data from 
        /// ExternalModel to an Setup component.
        /// </summary>
        internal static string ExternalModelToModelCdbTransfer = "ExternalModelToModelForCdb";

        /// <summary>
        /// magic Key for data refs
        /// </summary>
        internal static ContainerKey MagicContainerKey = new ContainerKey();

        #region Constants for File Source
        /// <summary>
        /// Constants for file source.
        /// </summary>
        internal static string ApplicationSourceIcemCFd = "ICEM CFD";

        /// <summary>
        /// Constants for Fluent application source.
        /// </summary>
        internal static string ApplicationSourceFluent = "Fluent";

        /// <summary>
        /// Constants for Nastran application source.
        /// </summary>
        internal static string ApplicationSourceNastran = "Nastran";

        /// <summary>
        /// Constants for Abaqus application source.
        /// </summary>
        internal static string ApplicationSourceAbaqus = "Abaqus";

        /// <summary>
        /// Constants for Mapdl application source.
        /// </summary>
        internal static string ApplicationSourceMapdl = "MAPDL";

        /// <summary>
        /// Constants for Lsdyna application source.
        /// </summary>
        internal static string ApplicationSourceLSDYNA = "LS-DYNA";
        #endregion Constants for File Source

        #region Entity types and property names
        /// <summary>
        /// The entity types of the setup's data objects, by name.
        /// </summary>
        public const string ExternalLoadData = "ExternalLoadData";
        public const string ExternalLoadFileDataProperty = "ExternalLoadFileDataProperty";
        public const string ExternalLoadFileDataOutput = "ExternalLoadFileDataOutput";
        public const string ExternalModelFileDataProperty = "ExternalModelFileDataProperty";
        public const string ExternalDataSetup = "ExternalDataSetup";
        public const string ExternalTraceDataSetup = "ExternalTraceDataSetup";
        public const string ExternalMaterialFieldDataSetup = "ExternalMaterialFieldDataSetup";
        public const string ExternalDataOutput = "ExternalDataOutput";
        public const string ExternalDataTraceOutput = "ExternalDataTraceOutput";
        public const string ExternalDataCdbOutput = "ExternalDataCdbOutput";
        public const string ExternalDataCdbOutputProvider = "ExternalDataCdbOutputProvider";
        public const string ExternalDataMaterialFieldDataOutput = "ExternalDataMaterialFieldDataOutput";

        /// <summary>
        /// The names of the data objects' properties.
        /// </summary>
        public const string P_LOCATION = "Location";
        public const string P_FILES_DATA = "FilesData";
        public const string P_FILE_DATA_PROPERTY = "FileDataProperty";
        public const string P_COLUMNS_DATA = "ColumnsData";
        public const string P_DATA_TYPE = "DataType";
        public const string P_QUANTITY_TYPE = "QuantityType";
        public const string P_TRANSFER_DATA_OBJECT = "TransferDataObject";
        #endregion Entity types and property names
    }
}
