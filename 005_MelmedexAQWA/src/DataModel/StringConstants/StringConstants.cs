namespace Melmedex.AQWA.DataModel.StringConstants
{
    /// <summary>
    /// class for string constants and DataEntityNames
    /// </summary>
    public class AnalysisTypeString
    {
        /// <summary>
        /// Analysis type display names; the entries in TemplateNames are these same names with "
        /// (AQWA)" appended.
        /// </summary>
        public const string HDiff = "Hydrodynamic Diffraction";
        public const string THis = "Hydrodynamic Response";
    }

    public class TemplateNames
    {
        public const string HDiff = "Hydrodynamic Diffraction (AQWA)";
        public const string THis = "Hydrodynamic Response (AQWA)";
    }

    /// <summary>
    /// class for exposed entities
    /// </summary>
    public class DataEntityExposed
    {
        /// <summary>
        /// Entity names for the exposed data-model entities. The backup command looks up the model
        /// entity by AQWAModel, and the journaling attribute builds its qualified name from it.
        /// </summary>
        public const string AQWAModel = "AqwaModel";
        public const string AQWASolution = "AqwaSolution";
        public const string AQWAResults = "AqwaResults";
        public const string AQWASetup = "AqwaSetup";
    }

    public class DataTransferEntities
    {
        public const string ExternalDataSetupForAqwa = "ExternalDataSetupForAqwa";
    }

    /// <summary>
    /// class for internal entities
    /// </summary>
    public class DataEntityInternal
    {
        public const string DoubleParameter = "DoubleParameter";
        public const string IntegerParameter = "IntegerParameter";
        public const string OutputParameter = "OutputParameter";
        public const string ParameterBase = "ParameterBase";
        public const string StringParameter = "StringParameter";
        public const string ParameterObject = "ParameterAdapter";
        public const string AQWAConnection = "AQWAConnection";
        public const string LinkingTransferPacketSink = "LinkingTransferPacketSink";
        public const string LinkingTransferPacketSource = "LinkingTransferPacketSource";
        public const string ContainerConnections = "ContainerConnections";
    }

    /// <summary>
    /// class for AQWA files and subdirectories
    /// </summary>
    public class StaticStrings
    {
        public const string ExternalLoadFileType = "ExternalLoadFileType";
        public const string ExternalLoadFiles = "External Load Files";
        /// <summary>
        /// The backup command takes the first two characters of this value as the name of the
        /// backup subdirectory, so changing it moves the folders that get backed up.
        /// </summary>
        public const string AQWA = "AQWA";
        public const string AppletName = "AQWA";
        public const string analysysType_T = "Transient";
        public const string analysysType_M = "Modal";
        /// <summary>
        /// Fixed file names for solution output; any code that locates these files depends on them
        /// matching exactly.
        /// </summary>
        public const string AqwaSolutionXmlOutput = "aqwa_load_data.xml";
        public const string AqwaAhdSolutionOutput = "Analysis_1.ahd";
    }

    /// <summary>
    /// class for AQWA string constants
    /// </summary>
    public class AQWAStringConstants
    {
        /// <summary>
        /// The addin name
        /// </summary>
        public const string AddinName = "AQWA";

        public const string AQWATransferFile = "AQWA_Transfer_File";

        /// <summary>
        /// Three-letter abbreviation for the system type.
        /// </summary>
        public const string SystemTypeAbbreviation = "AQW";
    }

    /// <summary>
    /// class for Aqwa File Type extensions and names
    /// </summary>
    public class FileExt
    {
        public const string AQWADBOld = ".aqdb";
        /// <summary>
        /// The mesh file name is the database file name plus ".mesh", for example "x.aqdb" becomes
        /// "x.aqdb.mesh"; the backup command derives it the same way.
        /// </summary>
        public const string AQWADBOldMesh = ".aqdb.mesh";
    }

    /// <summary>
    /// Definitions of AQWA events.
    /// </summary>
    public class AQWAEventNames
    {
        /// <summary>
        /// Used to notify subscribers of AQWA event save broadcast
        /// </summary>
        public const string FileSaveProjectSelected = "FileSaveProjectSelected";

        /// <summary>
        /// Used to notify subscribers of AQWA event save as broadcast
        /// </summary>
        public const string FileSaveProjectAsSelected = "FileSaveProjectAsSelected";

        /// <summary>
        /// Used to notify subscribers of AQWA event project saved broadcast
        /// </summary>
        public const string FileSaveCompleted = "ProjectSaved";
    }

    public class AQWAEventTopics
    {
        /// <summary>
        /// Topic for AQWA events; the ACLE release request is published on it.
        /// </summary>
        public const string AQWA = "AQWA";
    }
}
