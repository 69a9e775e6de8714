using System;
using System.Security.Permissions;
using System.Security;
using System.Net.Sockets;
using System.Threading;


namespace Melmedex.CFX.Foundation.CUEProtocol
{
    /// <summary>
    /// Represents the constants used for each CUE message 
    /// requires a 4 character XXXX in order to follow the CUE messaging protocol.
    /// some messages will have parameters and these ALWAYS go at the END of the message string.
    /// </summary>
    public class CUEExternal
    {
        /// <summary>
        /// Commands to be passed to CFX Pre 
        /// </summary>
        public const string c_CFXPOST = "CFX-Post";
        /// <summary>
        /// These longer strings are not 4 characters long, so they cannot serve as message codes in
        /// a 4-byte frame; they travel as text in a message.
        /// </summary>
        public const string c_defineSolverRun = "Define Solver Run";
        public const string c_loadFile = "Load file";
        public const string c_newSession = "New Session";
        public const string c_newPreSession = "New Pre Session";
        public const string c_playPreSession = "Play Pre Session";
        public const string c_parseCCL = "Parse CCL";
        public const string c_parseCCLNoACLE = "Parse CCL no ACLE";
        public const string c_loadPostFile = "Load file in Post Processor";
        public const string c_loadPreFile = "Load file in Pre-processor";
        /// <summary>
        /// The parameter is appended at the end of the message string, as the class summary
        /// requires for all parameters.
        /// </summary>
        public const string c_setCFXPreMode = "Set CFXPre Mode"; // param of 0 = postionary 1 = modal
        public const string c_loadSMFile = "Monitor run in Solver Manager";
        public const string c_activatePre = "Activate Pre-Processor";              // bring the preprocessor window to the front
        public const string c_activateSM = "Activate Solver Manager";              // bring the Solver Manager window to the front
        public const string c_activatePost = "Activate Post-Processor";              // bring the postprocessor window to the front
        public const string c_updatePrePreferences = "Update Preferences for Pre-Processor"; 
        public const string c_updatePostPreferences = "Update Preferences for Post-Processor"; 
        public const string c_updateTGPreferences = "Update Preferences for TurboGrid"; 
        public const string c_logSessionCCL = "Log session CCL";



        /// <summary>
        /// CFD File Extension Type Constants used throughout CFX
        /// </summary>
        public const string c_cfx = "cfx";
        public const string c_def = "def";
        public const string c_gtm = "gtm";
        public const string c_pre = "pre";
        public const string c_cst = "cst";
        public const string c_tst = "tst";
        public const string c_out = "out";
        public const string c_res = "res";
        public const string c_bak = "bak";
        public const string c_dir = "dir";
        public const string c_err = "err";
        public const string c_bgd = "bgd";
        public const string c_bgi = "bgi";
        public const string c_inf = "inf";
        public const string c_xml = "xml";
        public const string c_cfdx = "cfdx";
        public const string c_cmdb = "cmdb";
        public const string c_dsdb = "dsdb";

        /// <summary>
        /// The empty string is the result for an unrecognised extension.
        /// </summary>
        public const string c_unknown = "";

                /// <summary>
        /// Commands to be sent from CFX to AWev and vice-versa  used throughout CFX
        /// </summary>
        public const string c_setFileDialogProjectDirs = "FDPD";

        public const string c_setFileDialogOpenDefault = "FDOD";
        public const string c_setFileDialogSaveDefault = "FDSD";
        public const string c_appIsReady = "REDY";

         /// <summary>
         /// OpenFileDialog command for files not existing
         /// </summary>
        public const string c_FILE = "FILE";
        /// <summary>
        /// Several names below share one code, for example c_FILE and c_fileChange are both "FILE";
        /// the receiver cannot tell which name was used, so aliases must stay identical.
        /// </summary>
        public const string c_fileChange = "FILE";
        public const string c_fileSaved = "SAVD";
        public const string c_fileOpened = "OPND";
        public const string c_DFIL = "DFIL";
        public const string c_FOCS = "FOCS";
        public const string c_gainedFocus = "FOCS";
        public const string c_QUIT = "QUIT";
        public const string c_quit = "QUIT";
        public const string c_OPRF = "OPRF";
        public const string c_ProjectSave = "PRJS";
        /// <summary>
        /// The sender waits for a response to this query before saving.
        /// </summary>
        public const string c_SaveData = "SDAT";  //this is a server query tha the
                                                 // CFX clients send to the wb before saving.

         /// <summary>
         /// Refresh Commands
         /// </summary>
        public const string c_refreshCell = "REFC";
        public const string c_refreshRequiredQuery = "REFQ";
        public const string c_refreshRequiredResponse = "REFR";

         /// <summary>
        /// Task and Perform Task Commands
        /// </summary>
        public const string c_PTSK = "PTSK";
        public const string c_GTSK = "GTSK";
        /// <summary>
        /// Alias of c_PTSK; both must stay equal.
        /// </summary>
        public const string c_performTask = "PTSK";

        public const string c_SAVE = "SAVE";
        public const string c_save = "SAVE";
        public const string c_QSVE = "QSVE";
        public const string c_querySave = "QSVE";
        /// <summary>
        /// The data carries c_CASE + "=" + the filename, for example "CASE=c:\\work\\run.cfx".
        /// </summary>
        public const string c_SCHG = "SCHG";  //notify the wb that the case file has changed. (c_CASE + "=" + the filename) 

        /// <summary>
        /// sent to CFX to set preferences in wb
        /// </summary>
        public const string c_setPreferences="SPRF";
        /// <summary>
        /// Alias of c_setPreferences.
        /// </summary>
        public const string c_SPRF="SPRF";

        public const string c_CASE = "CASE";
        public const string c_DXRG = "DXRG";
        public const string c_DONE = "DONE";
        /// <summary>
        /// Parameter management cues
        /// </summary>
        public const string c_param = "PARM";
        public const string c_paramChange = "PRMC";
        public const string c_paramDelete = "PRMD";

        /// <summary>
        /// command to notify the wb that the post menu has been opened/activated
        /// </summary>
        public const string c_wbMenuActivated = "PMNU";

        /// <summary>
        /// command to report status messages through the CUEProtocol socket
        /// </summary>
        public const string c_reportStatus = "STAT";

        /// <summary>
        /// Command Block Cues
        /// </summary>
        public const string c_startCommandBlock = "SBLK";
        public const string c_endCommandBlock = "EBLK";

        /// <summary>
        /// window title command
        /// </summary>
        public const string c_WTTL = "WTTL";
        /// <summary>
        /// Alias of c_WTTL.
        /// </summary>
        public const string c_setWindowTitle = "WTTL";

        /// <summary>
        /// WB Request ACLE Release CUE
        /// </summary>
        public const string c_requestACLERelease = "RELA";

        /// <summary> 
        /// This is a query that displays any error messages in a message box
        /// </summary>
        public const string c_CUEError = "CUEE";
        public const string c_CUEErrorDismiss = "CEDM";

        public const string c_meshImported = "MSHI";
        public const string c_registerExternalFile = "REXF";
        public const string c_externalFilesMap = "XFMP";
        public const string c_systemCoupling = "SCPL";

        // The following CUE commands are used for Dynamic Case Attach using Workbench API : Beta
        public const string c_OCAS = "OCAS";
        public const string c_CCAS = "CCAS";
        public const string c_SCAS = "SCAS";
        // The following comnmand is used to monitor the CFX Command Window
        public const string c_CMOD = "CMOD";
        // The following comnmand is used to modify the Solver Monitor Title
        public const string c_CTTL = "CTTL";
        /// <summary>
        /// This CUE message is used to synchronize CFX and Meshing.
        /// </summary>
        public const string c_LOCK = "LOCK";

        /// <summary>
        /// CUE messages for licensing.  Shared constants are here.
        /// </summary>
        public const string c_SHLC = "SHLC";
        public const string c_SLEV = "SLEV";
        /// <summary>
        /// Alias of c_SLEV.
        /// </summary>
        public const string c_sharedLicencing = "SLEV";

        /// <summary>
        /// Turbo system CUE commandas public const string strings for CFX commands - reviewed
        /// </summary>
        public const string c_Turbo = "Turbo";
        /// <summary>
        /// Text commands of varying length, like the ones at the top of the class, not 4-character
        /// codes.
        /// </summary>
        public const string c_QuickSetup = "Quick Setup";
        public const string c_switchToWB = "switch to WB";
    }
}
