using System;
using System.Diagnostics;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using System.IO;

namespace Melmedex.CFX.Foundation.Utils
{
    ///<summary>
    /// Useful settings for all App's (CFD_Pre, CFD_Solve, CFD_Post).
    ///</summary>
    public class AppData
    {
        /// <summary>
        /// Template project items that CFX adds
        /// </summary>
        public class Template
        {
            /// <summary>
            /// TS Cell names
            /// </summary>
            public static readonly string c_physicsCellName = Message.Format("CFX Setup");
            /// <summary>
            /// These display names are localised through Message.Format once, when the class is
            /// first used, so later changes of locale do not affect them.
            /// </summary>
            public static readonly string c_resultsCellName = Message.Format("CFX Solution");
            public static readonly string c_postCellName = Message.Format("Results");

            /// <summary>
            /// Items used by the CFXAppSystem (MELMEDEX CFX)
            /// </summary>
            public class CFXAppSystem
            {
                /// <summary>
                /// The system name is a const and is not localised, unlike the display name below,
                /// so it stays stable as an identifier.
                /// </summary>
                public const string c_systemName = "CFX";
                public static readonly string c_systemDisplayName = Message.Format("CFX");
                public static readonly string c_physicsCellName = Message.Format("Setup");
                public static readonly string c_resultsCellName = Message.Format("Solution");
                public static readonly string c_postCellName = Message.Format("Results");
            }

            /// <summary>
            /// Items used by the CFXNoPostSystem (MELMEDEX CFX (Beta))
            /// </summary>
            public class CFXNoPostSystem
            {
                /// <summary>
                /// The name includes "(Beta)" and must match exactly wherever the system is looked
                /// up by name.
                /// </summary>
                public const string c_systemName = "CFX (Beta)";
                public static readonly string c_systemDisplayName = Message.Format("CFX (Beta)");
                public static readonly string c_physicsCellName = Message.Format("Setup");
                public static readonly string c_resultsCellName = Message.Format("Solution");
            }

            /// <summary>
            /// Items used by the CFX Fluid Flow system (also known as the TS system in the new version)
            /// </summary>
            public class CFXFluidFlowSystem
            {
                /// <summary>
                /// Not localised; used as an identifier that must match exactly.
                /// </summary>
                public const string c_systemName = "Fluid Flow (CFX)";
                public static readonly string c_systemDisplayName = Message.Format("Fluid Flow (CFX)");
                public static readonly string c_geometryCellName = Message.Format("Geometry");
                public static readonly string c_meshCellName = Message.Format("Mesh");
                public static readonly string c_physicsCellName = Message.Format("Setup");
                public static readonly string c_resultsCellName = Message.Format("Solution");
                public static readonly string c_postCellName = Message.Format("Results");
            }

            /// <summary>
            /// Items used by the ResultsAnalysisSystem
            /// </summary>
            public class ResultsAnalysisSystem
            {
                /// <summary>
                /// Not localised; the display name is the localised form of the same text.
                /// </summary>
                public const string c_systemName = "Results";
                public static readonly string c_systemDisplayName = Message.Format("Results");
                public static readonly string c_postCellName = Message.Format("Results");
            }

            /// <summary>
            /// CFXPhysicsCell Template:  The template path to use for the CFX Physics Cell in a project
            /// </summary>
            public const string CFXSetupTemplate = "CFXPhysicsTemplate";

            /// <summary>
            /// CFXResultsCell Template:  The template path to use for the CFX Results Cell in a project
            /// </summary>
            public const string CFXSolutionTemplate = "CFXResultsTemplate";

            /// <summary>
            /// CFDPostCell Template: The template path to use for the CFD-Post Manager Cell in a project
            /// </summary>
            public const string CFDAnalysisTemplate = "CFDPostTemplate";

            /// <summary>
            /// CFX CFDPost cell to CFX Results Cell transfer results template.
            /// </summary>
            public const string CFXTransferResultsTemplate = "CFXTransferResultsTemplate";

            /// <summary>
            /// Geometry Cell template (used by Fluent)
            /// </summary>
            public const string GeometryCellTemplate = "GeometryCellTemplate";

            /// <summary>
            /// CFX mesh cell template.  For use in linking to meshing systems.
            /// </summary>
            public const string MeshCellTemplate = "SimulationMeshingModelCellTemplate";

            /// <summary>
            /// The template path to use for the the Fluid Flow System Mesh Cell
            /// </summary>
            public const string TSMeshTemplate = "TSMeshTemplate";

            /// <summary>
            /// The template path to use for the the Fluid Flow System Geometry Cell
            /// </summary>
            public const string TSGeometryTemplate = "TSGeometryTemplate";

            /// <summary>
            /// Template identifiers, matched by exact string.
            /// </summary>
            public const string TSVistaRTDTemplate = "TSVistaRTDTemplate";
            public const string TSVistaCCDTemplate = "TSVistaCCDTemplate";
        }

        /// <summary>
        /// Filetype identifiers used in ExternalFilesAssociation attributes.
        /// </summary>
        public class FileTypes
        {
            /// <summary>
            /// These strings are matched exactly as file type keys; renaming one breaks association
            /// with files already registered under the old name.
            /// </summary>
            public const string CFXGTMMeshFileType = "CFXGTMMesh";
            public const string CFXGRDMeshFileType = "CFXGRDMesh";
            public const string CFXPreCaseFileType = "CFXPreCase";
            public const string CFXSolverInputFileType = "CFXSolverInput";
            public const string CFXSolverResultsFileType = "CFXSolverResults";
            public const string CFXSolverOutputFileType = "CFXSolverOutput";
            public const string CFXInitialPartitionFileType = "CFXInitialPartition";
            public const string CFDPostStateFileType = "CFDPostState";
            public const string TurboSystemStateFileType = "TurboSystemState";
            public const string BladeGenFileType = "BladeGen";
            public const string TurboSystemINFFileType = "TurboSystemInfo";
            /// <summary>
            /// Some keys contain spaces; they are still matched as exact strings.
            /// </summary>
            public const string ImportedMELMEDEX_MeshFileType = "Imported MELMEDEX Mesh File Type";
            public const string ImportedCFX_MeshFileType = "Imported CFX Mesh File Type";
            public const string ImportedICEM_CFD_MeshFileType = "Imported ICEM CFD Mesh File Type";
            public const string ImportedFLUENT_MeshFileType = "Imported FLUENT Mesh File Type";
            public const string GeneratedMeshFileType = "CMDBMeshFileType";
        }

        /// <summary>
        /// Paths used for CFX and CFD-Post File Management
        /// </summary>
        public class FilePaths
        {
            /// <summary>
            /// A subdirectory name, not a full path.
            /// </summary>
            public const string CFDPostDirectory = "Post";

            /// <summary>
            /// This builds a valid path to a directory for users to store their custom report templates and
            /// returns a pointer to the path. If the directory does not exist, it will create it in the user_files folder.
            /// </summary>
            /// <param name="context">command context object</param>
            /// <returns>returns a pointer to the directory</returns>
            public static string GetDefaultCustomTemplateDir(IQueryContext context)
            {
                // The user_files directory must already exist; only the CustomReportTemplates
                // subdirectory below it is created on demand.
                string userFilesDirectory = context.Project.FileManager.GetUserFilesDirectoryPath();

                if (!Directory.Exists(userFilesDirectory))
                {
                    // The error is user-readable so it can be shown directly; the missing path is
                    // included in the message.
                    throw new UserReadableFailureException(Message.Format("The user_files directory does not exist!\n{0}", userFilesDirectory));
                }

                string reportDir = Path.Combine(userFilesDirectory, "CustomReportTemplates");
                // Creation happens only when the directory is missing, so repeated calls return
                // the same path without side effects.
                if (!Directory.Exists(reportDir))
                {
                    Directory.CreateDirectory(reportDir);
                }

                return reportDir;
            }
        }

        /// <summary>
        /// Container Type Identifiers
        /// Should be used instead of "_ContainerType" that is found with StandardDataContainer.
        /// </summary>
        public class ContainerType
        {
            /// <summary>
            /// CFX Core Addin Type:  The Addin Type for the CFXCoreAddin
            /// </summary>
            internal const string CFXAddinType = "Melmedex.CFX.CFXCore.CFXCoreAddin";

            /// <summary>
            /// CFX Mesh Container
            /// </summary>
            internal const string CFXMeshContainerType = "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXMeshContainer";

            /// <summary>
            /// CFX Setup Container
            /// </summary>
            internal const string CFXSetupContainerType = "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer";

            /// <summary>
            /// CFX Solution Container
            /// </summary>
            internal const string CFXSolutionContainerType = "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer";

            /// <summary>
            /// Post Addin Type:  The Addin Type for the CFDPostAddin
            /// </summary>
            internal const string PostAddinType = "Melmedex.CFX.CFDPost.CFDPostAddin";

            /// <summary>
            /// CFDPost Container
            /// </summary>
            internal const string CFDPostContainerType = "Melmedex.CFX.CFDPost.CFDPostAddin:CFDAnalysisContainer";

            /// <summary>
            /// Turbo System Addin Type:  The Addin TYpe for the TurboSystem (TSBaseAddin).
            /// </summary>
            internal const string TSAddinType = "Melmedex.TurboSystem.TSBase.TSBaseAddin";

            /// <summary>
            /// TurboSystem Mesh Container
            /// </summary>
            internal const string TSMeshContainerType = "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Mesh";

            /// <summary>
            /// TurboSystem Geometry Container
            /// </summary>
            internal const string TSGeometryContainerType = "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Geometry";
        }

        /// <summary>
        /// Executable names of the CFX applications
        /// </summary>
        public class CFXAppConstants
        {
            public const string c_cfxPre = "cfx5pre";
            public const string c_cfxSolve = "cfx5solve";
            public const string c_cfxPost = "cfx5post";
            public const string c_cfxTG = "cfxtg";
        }

        /// <summary>
        /// Data Entity Identifiers
        /// </summary>
        public class DataEntity
        {
            /// <summary>
            /// CFX Mesh Type
            /// </summary>
            public const string CFXMeshType = "CFXMesh";

            /// <summary>
            /// CFX Setup Type
            /// </summary>
            public const string CFXSetupType = "CFXSetup";

            /// <summary>
            /// CFX Solution Type
            /// </summary>
            public const string CFXSolutionType = "CFXSolution";

            /// <summary>
            /// CFD Post Analysis Type
            /// </summary>
            public const string CFDAnalysisType = "CFDAnalysis";

            /// <summary>
            /// CFX Solution Data Type
            /// </summary>
            public const string CFXSolutionDataType = "CFXSolutionData";

            /// <summary>
            /// CFX Solver Run Type
            /// </summary>
            public const string CFXSolverRunType = "CFXSolverRun";

            /// <summary>
            /// System coupling data type
            /// </summary>
            public const string PersistedSystemCouplingData = "PersistedSystemCouplingData";

            /// <summary>
            /// Turbo System Geometry Type
            /// </summary>
            public const string TurboSystemGeometryType = "TurboGeometry";

            /// <summary>
            /// Turbo System Mesh Type
            /// </summary>
            public const string TurboSystemMeshType = "TurboMesh";

            /// <summary>
            /// Vista TF Geometry Type
            /// </summary>
            public const string VistaTFGeometryType = "Geometry";

            /// <summary>
            /// Vista Tools Geometry Type
            /// </summary>
            public const string VistaToolsGeometryType = "VistaGeometry";

            /// <summary>
            /// Vista TF Physics Type
            /// </summary>
            public const string VistaTFPhysicsType = "VistaTFPhysics";

            /// <summary>
            /// Vista TF Setup Type
            /// </summary>
            public const string VistaTFSetupType = "VistaTFSetup";

            /// <summary>
            /// Vista TF Solution Type
            /// </summary>
            public const string VistaTFSolutionType = "VistaTFSolution";
        }

        /// <summary>
        /// External Identifiers
        /// </summary>
        public class External
        {
            public const string SimulationMeshType = "SimulationGeneratedMesh";
            public const string SimulationMeshSourceType = "SimulationGeneralMesh";
            public const string FluentSolutionType = "FluentSolution";
            public const string FensapICEOutputType = "NTIOutput";
            public const string IcePakResultsType = "IcePakResults";
            public const string MelmedexResultFileType = "MelmedexResultFileType";
            public const string MELMEDEXSetupDataType = "MechanicalSetup";
            public const string PolyflowSolutionType = "PolyflowSolutionType";
            public const string MechanicalSolutionType = "MechanicalSolution";
            public const string ICEngineSolutionType = "ICEData";
            public const string ForteSolutionType = "ForteSolution";
        }

        /// <summary>
        /// Vista TF states for the menus
        /// </summary>
        public class VistaTF
        {
            /// <summary>
            /// The labels map by position onto the enum members; Other has no label, so inserting
            /// or reordering members shifts every label after that point.
            /// </summary>
            [Spec(OptionLabels = new string[] { "Pump", "Axial Compressor", "Centrifugal Compressor", "Fan", "Axial Turbine", "Radial Turbine", "Hydraulic Turbine", "Undefined" })]
            public enum MachineType { Pump, AxialCompressor, CentrifugalCompressor, Fan, AxialTurbine, RadialTurbine, HydraulicTurbine, Unknown, Other, RotaryCompressor };
        }
    }

    /// <summary>
    /// Builds install paths from an environment-variable placeholder and collects run-mode switches
    /// from environment variables; subclasses supply the variable names and the product
    /// subdirectory.
    /// </summary>
    public abstract class AppInfoBase : ICUEAppRunInfo
    {
        /// Running in serial mode - pre, solver
        public AppInfoBase(string workDirectory, string exec  )
        {
            // These abstract methods are called from the base constructor, before any subclass
            // constructor has run, so their overrides must not depend on subclass fields.
            _exec = exec;

            // FindRoot returns the variable name wrapped in percent signs, not its value, so the
            // paths keep a placeholder that is expanded only later by whoever uses them.
            _rootPathWindows = FindRoot() + "\\" + ProductSubdirectory() + "\\bin";
            // The Unix form also holds the percent-sign placeholder, which Unix shells do not
            // expand.
            _rootPathUnix = FindRoot() + "/" + ProductSubdirectory() + "/bin";

            // NOTE, there were cases where these values could be null or empty.
            _localRoot = System.Environment.GetEnvironmentVariable(LocalRootVariable());
            // For the debug and nogui variables only presence matters: any value, even an empty
            // one, switches the mode on.
            _debug = System.Environment.GetEnvironmentVariable(DebugVariable());
            _nogui = System.Environment.GetEnvironmentVariable(NoGuiModeVariable());

            // The working directory is created if it is missing, as part of construction.
            _workDirectory = workDirectory; FileNameUtils.EnsureDirectoryExists(_workDirectory);
        }

        #region Fields and Properties

        protected readonly string _rootPathWindows;
        protected readonly string _rootPathUnix;
        protected readonly string _exec;
        protected readonly string _localRoot;
        protected readonly string _debug;
        protected readonly string _nogui;
        protected readonly string _workDirectory;

        private string FindRoot()
        {
            // With AwpRootEnvironmentVariableName X this returns "%X%".
            string envVar = "%" + Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableName + "%";
            return envVar;
        }

        /// Product subdirectory variant
        public abstract string ProductSubdirectory();

        /// Root variable.
        public abstract string RootVariable();

        /// Root variable.
        public abstract string LocalRootVariable();

        /// Debug variable.
        public abstract string DebugVariable();

        /// NoGui mode variable.
        public abstract string NoGuiModeVariable();

        /// <summary>
        /// Get install location of the app
        /// </summary>
        /// <param name="platform"></param>
        /// <returns></returns>
        public string GetRoot(PlatformID platform)
        {
            // Any platform other than Unix, including Mac, gets the Windows path.
            if (platform == PlatformID.Unix)
            {
                return _rootPathUnix;
            }
            return _rootPathWindows;
        }

        /// Run mode matters on CFDPre, -local-root, -debug -nogui
        public virtual CUEAppArgList GetRunModeArgs()
        {
            CUEAppArgList args = new CUEAppArgList();

            // Only Pre, Post and TurboGrid take these switches; the solver and any other
            // executable get an empty list.
            if (_exec == "cfx5pre" || _exec == "cfx5post" || _exec == "cfxtg")
            {
                // The local root is passed only when it points to an existing directory; a missing
                // path is dropped without an error.
                if (_localRoot != null && Directory.Exists(_localRoot))
                {
                    args.addArg("-local-root", _localRoot, true);
                }

                if (_debug != null)
                {
                    args.addArg("-debug");
                }

                if (_nogui != null)
                {
                    args.addArg("-nogui");
                }
            }

            return args;
        }
        #endregion

        /// <summary>
        /// Gets the base app working directory
        /// </summary>
        public string WorkDirectory
        {
            get
            {
                return _workDirectory;
            }
        }

        /// <summary>
        /// Gets the executable base name
        /// </summary>
        public string Executable
        {
            get
            {
                return _exec;
            }
        }

        /// <summary>
        /// Gets the executable path associated with the provided platform.
        /// </summary>
        /// <param name="platform">Platform being used</param>
        /// <returns></returns>
        public virtual string GetExecutablePath(PlatformID platform)
        {
            // An override from the environment wins over the path built from the install root.
            string path = GetOverrideExecutablePath(platform);
            if (!string.IsNullOrEmpty(path))
            {
                return path;
            }

            string ret = string.Empty;
            if (platform == PlatformID.Unix)
            {
                // Unix executables have no extension, while on Windows ".exe" is appended, for
                // example %ROOT%\\sub\\bin\\cfx5pre.exe.
                ret = GetRoot(platform) + "/" + Executable;
            }
            else
            {
                ret = GetRoot(platform) + "\\" + Executable + ".exe";
            }
            return ret;
        }

        /// <summary>
        /// Gets the environment variable, if any, which is used to override
        /// the executable path.
        /// </summary>
        protected virtual string OverrideExecutableVariable
        {
            // The empty default means no override variable, so the built path is always used
            // unless a subclass supplies a name.
            get { return ""; }
        }

        /// <summary>
        /// Gets the executable path specified by the environment variable which
        /// is used to override the default path.
        /// </summary>
        /// <param name="platform">Platform being used</param>
        /// <returns>The override path or an empty string if none found.</returns>
        protected string GetOverrideExecutablePath(PlatformID platform)
        {
            // No override variable configured means no override, returned as an empty string
            // rather than null.
            if (string.IsNullOrEmpty(OverrideExecutableVariable))
            {
                return "";
            }

            string path = System.Environment.GetEnvironmentVariable(OverrideExecutableVariable);
            // A variable that is unset or empty falls back to the default path.
            if (string.IsNullOrEmpty(path))
            {
                return "";
            }

            // A set but wrong path fails hard rather than falling back, so a misconfigured
            // override is noticed.
            if (!File.Exists(path))
            {
                throw new ApplicationException(Melmedex.Core.Locale.Message.Format(
                    "Cannot locate custom executable, file path specified by {0} does not exist: {1}",
                    OverrideExecutableVariable, path));
            }

            // The chosen path is written to the console as a trace of which executable was used.
            System.Console.WriteLine(this.GetType().ToString() + ": Using custom executable " + path);
            return path;
        }

        /// Add any additional environment variables for each app here.  Prev versions of CFX allowed the override to not be copied
        public virtual void SetEnvironmentVariables(System.Collections.Specialized.StringDictionary envVars)
        {
        }
    }
}
