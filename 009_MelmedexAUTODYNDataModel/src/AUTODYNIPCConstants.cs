namespace Melmedex.AUTODYN.DataModel
{
    /// <summary>
    /// Holds constants for reentrant IPC communications
    /// </summary>
    public class AUTODYNIPCConstants
    {
        /// <summary>
        /// Indicates command following
        /// </summary>
        public const string Tag_Ad = "AD:";
        /// <summary>
        /// Indicates the Current Working Directory is being set
        /// </summary>
        public const string Tag_CurrentWorkingDirectory = "CWD";
        /// <summary>
        /// Project has started
        /// </summary>
        public const string Tag_Project = "PROJ";
        /// <summary>
        /// Command to save the project
        /// </summary>
        public const string Tag_Save = "SAVE";
        /// <summary>
        /// Command to open an ADF
        /// </summary>
        public const string Tag_ADF = "ADF";
        /// <summary>
        /// Command to register an existing file to AUTODYN
        /// </summary>
        public const string Tag_RegisterFile = "ADRF";
        /// <summary>
        /// Tag to indicate AUTODYN is running
        /// </summary>
        public const string Tag_AutodynStarted = "ADS";
        /// <summary>
        /// Values here are compared as exact strings by both sides, so changing one breaks the
        /// exchange with a solver that still sends the old word.
        /// </summary>
        public const string Tag_StartDirectoryMonitor = "PRJ";
        /// <summary>
        /// The status, view and progress words are short tags that prefix a message rather than
        /// forming a whole message.
        /// </summary>
        public const string Tag_StatusUpdate = "STAT";
        public const string Tag_ViewChange = "VIEW";
        public const string Tag_ProgressUpdate = "PROG";
        /// <summary>
        /// Command to register a new file
        /// </summary>
        public const string Tag_RegisterZeroFile = "NEWF";
        /// <summary>
        /// Register project in Project Explorer and form name
        /// </summary>
        public const string Tag_ProjectInfo = "PROJ";
        /// <summary>
        /// Tag for null
        /// </summary>
        public const string Tag_NULL = "NULL";
        /// <summary>
        /// Command to register a remap file
        /// </summary>
        public const string Tag_RemapFile = "RMF";
        /// <summary>
        /// The three remap axis tags follow the remap file tag and differ only in their last
        /// letter, one per coordinate.
        /// </summary>
        public const string Tag_RemapX = "RMX";
        public const string Tag_RemapY = "RMY";
        public const string Tag_RemapZ = "RMZ";
        /// <summary>
        /// NAME and PNM are separate tags, so a form name and a project name travel under different
        /// words.
        /// </summary>
        public const string Tag_Name = "NAME";
        public const string Tag_ProjName = "PNM";
        public const string Tag_NewCAERep = "NREP";
        /// <summary>
        /// Like Tag_Ad, this starts with AD, so a prefix test on AD: must keep the colon to avoid
        /// matching it.
        /// </summary>
        public const string Tag_NoMesh = "ADNM";
        /// <summary>
        /// ACLE
        /// </summary>
        public const string Tag_ACLE = "ACLE";
        /// <summary>
        /// Requesting a licence and releasing it use different words, and the release word shares
        /// its first letters with ACLE's last.
        /// </summary>
        public const string Tag_RequestACLE = "LIC";
        public const string Tag_RequestACLERelease = "RACL";
        public const string Tag_Load = "LOAD";
        public const string Tag_Old = "OLD";
        public const string Tag_CAERepFailed = "CANO";
        /// <summary>
        /// MOD, OLD and WBR are status flags sent with other data, not standalone commands.
        /// </summary>
        public const string Tag_ModState = "MOD";
        public const string Tag_WasBatchRunner = "WBR";
        /// <summary>
        /// Tag for Open File
        /// </summary>
        public const string Tag_OpenFile = "OPF";
        /// <summary>
        /// Tag for avs wait
        /// </summary>
        public const string Tag_AVSWait = "AVS1";

        /// <summary>
        /// Holds constants for connection
        /// </summary>
        public const string Message_Save = "SAVE";
        /// <summary>
        /// These message words are full payloads, unlike the tags above, which start a message.
        /// </summary>
        public const string Message_Empty = "EMPTY";
        public const string Message_QueryMatFile = "Query Materials Conditions File";
        public const string Message_WindowToFront = "WindowToFront";
        /// <summary>
        /// This is sent as text, so the receiver sees the characters 0.0 rather than a number.
        /// </summary>
        public const string Message_ZeroPoint = "0.0";
        /// <summary>
        /// This is a zero terminated string NewFile\0
        /// </summary>
        public const string Message_NewFile0 = "NewFile\0";
        /// <summary>
        /// The run messages differ in case and spelling from the tags, so comparisons must stay
        /// exact and case-sensitive.
        /// </summary>
        public const string Message_RunFromZero = "RUNFROMZERO";
        public const string Message_Exit = "Exit";
        public const string Message_Started = "Started";
        /// <summary>
        /// RUNCOMPLETE contains COMPLETE, so a substring test for Message_Complete also matches
        /// this word.
        /// </summary>
        public const string Message_RunComplete = "RUNCOMPLETE";
        public const string Message_ReturnToFront = "RETURN";
        public const string Message_UserRunStarted = "RUNNING";
        public const string Message_Stop = "STOP";
        public const string Message_Project = "PROJECT";
        public const string Message_Refresh = "REFRESH";
        public const string Message_Resume = "RESUME";

        /// <summary>
        /// Mixed case, unlike most messages here, so it must be sent exactly as written.
        /// </summary>
        public const string Message_NewNext = "NewNext";
        public const string Message_Upgraded = "UPGRADED";
        public const string Message_SaveComplete = "SAVECOMPLETE";
        /// <summary>
        /// Indicates COMPLETE is a current status
        /// </summary>
        public const string Message_Complete = "COMPLETE";
        /// <summary>
        /// Indicates a failure to open a license run
        /// </summary>
        public const string Message_LicenseRunFailed = "LRF";
        /// <summary>
        /// NewModel and NewNext share the prefix New with the zero-terminated NewFile message.
        /// </summary>
        public const string Message_NewModel = "NewModel";
    }
}
