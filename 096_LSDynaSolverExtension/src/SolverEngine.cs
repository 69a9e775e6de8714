/*
 * Runs one solver job for an analysis and then turns its result files into tracker histories. The
 * constructor reduces model settings to key/value conditions and folds condition-tagged function
 * lists into an argument string, an executable or launcher name, and a set of process environment
 * changes. Run starts the process on a delegate thread and runs two loops beside it: one reports
 * progress to the caller's callback and writes a stop file on cancel, the other copies the
 * process's standard output into solve.out. The threads share _terminate, _messagReader and
 * _solveOutWriter, and Run closes the reader and writer only after both loops have ended. After
 * exit code 0 the message file is scanned for a termination banner, and a normal end leads to
 * history files, a gst file and a report of trackers that could not be filled.
 */
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Mechanical;
using Melmedex.ACT.Core;
using MechanicalTools;
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Threading;
using ASCII;
using Melmedex.Utilities;
using System.Globalization;
using System.Text;

namespace LSDynaSolverExtension
    {
        /// <summary>
        /// Holds the settings read from the model at construction, and one instance drives a solve
        /// through Run. A derived class can change the argument string through the virtual
        /// GetRestartCondition and AppendBaseArguments, or by editing the protected dict and dict2
        /// lists.
        /// </summary>
        public class SolverEngine
        {
            /******** THE FOLLOWING CHANGES ACCORDING TO THE PROCESS AND ARCHITECTURE********/
            protected const string Arguments = "arguments";
            /// <summary>
            /// Keys into dict and dict2. BuildCommandLineArgs, GetProcessName and SetupEnvironment
            /// look up their lists by these keys, and each yields an empty string or does nothing
            /// when its key is absent.
            /// </summary>
            private const string Executable = "Executable";
            private const string EnvironmentString = "Environment";
            private readonly string _mpirun = "";
            /// <summary>
            /// Maps a key to an ordered list of condition-tagged string functions. The list order
            /// is the order in which each function receives the text built so far.
            /// </summary>
            protected Dictionary<string, List<CommandLineFunc>> dict = new Dictionary<string, List<CommandLineFunc>>();
            /// <summary>
            /// Same shape as dict, but for actions that change the process environment instead of
            /// returning text.
            /// </summary>
            protected Dictionary<string, List<ActionFunc>> dict2 = new Dictionary<string, List<ActionFunc>>();
            /// <summary>
            /// The caller's progress callback takes a percent and a message and returns a bool that
            /// the progress loop treats as a cancel request. It is set only by the three-argument
            /// constructor, and Run's progress loop calls it on every round.
            /// </summary>
            private readonly Func<int, string, bool> _progressFunc;

            /// <summary>
            /// Solver engine constructor
            /// </summary>
            /// <param name="analysis"></param>
            /// <param name="model"></param>
            public SolverEngine(IAnalysis analysis, WBLSDynaModel model)
            {
                // On Unix the same folder is used, written with the platform's separator; the custom
                // directory comes from the process environment there (Unix has no user environment).
                bool unix = PlatformID.Unix == Environment.OSVersion.Platform;
            {
                    String awproot_env_name = ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableName;

                // The folder is built from two variables, the root variable named by configuration
                // and the system-directory variable, so both must be defined for the path to
                // resolve.
                string directory = string.Format("%{0}%\\MELMEDEX\\bin\\%MELMEDEX_SYSDIR%", awproot_env_name);
                    // ExpandEnvironmentVariables leaves any undefined variable as literal %NAME%
                    // text, so a missing root variable yields a path that still contains the
                    // percent signs.
                    _binDirectory = Environment.ExpandEnvironmentVariables(unix ? directory.Replace('\\', Path.DirectorySeparatorChar) : directory);

                    // A custom solver directory set for the user overrides the default one.
                    string custombin = Environment.GetEnvironmentVariable("CUSTOM_WB_LSDYNA_DIR", unix ? EnvironmentVariableTarget.Process : EnvironmentVariableTarget.User);

                    // Beyond replacing the folder, _custombin later makes ExecuteCommandSync take
                    // the license setting from the machine instead of the fixed value.
                    if (!String.IsNullOrEmpty(custombin))
                    {
                        _binDirectory = custombin;
                        _custombin = true;
                    }
                }

                _analysis = analysis;
                _model = model;

                // Settings are read once here, so the argument string and executable reflect the
                // model as it was when this instance was built.
                _inputFileName = model.InputFileName;
                _memory = model.MemoryAllocatedByUser;
                _memory2 = model.Memory2AllocatedByUser;
                _ncpus = model.NumberOfProcessors;
                _filesizescalefactor = model.BinaryFileSizeFactor;
                // MPP runs watch and check a different message file name than SMP runs. Both the
                // file watcher in Run and the termination check use this name.
                _messageFileName = model.DistributedSolution == "MPP" ? model.MppMessageFileName : model.MessageFileName;
                // The input name must contain a dot. For "job.k" the index is 3, so the interface
                // file becomes "job.intfor". With no dot, LastIndexOf gives -1 and Substring
                // throws.
                int extensionIndex = _inputFileName.LastIndexOf('.');
                _interfaceFile = _inputFileName.Substring(0, extensionIndex) + ".intfor";

                // adding commandlinefactories to the solver engine
                dict[Arguments] = GetCommandLineFuncs();
                // The three lists must be stored before the calls below, because each of those
                // calls returns an empty result or does nothing when its key is missing.
                dict[Executable] = GetExecutableFuncs();
                dict2[EnvironmentString] = GetEnvironmentFuncs();

                // A single condition list feeds all three steps, so the arguments, executable and
                // environment are chosen from the same MPP/SMP, precision and MPI values.
                var arguments = GetSolutionConditions(model);
                _cmdargs = BuildCommandLineArgs(arguments);
                _dyna = GetProcessName(arguments);
                // SetupEnvironment changes only this process's environment, and the solver started
                // later in ExecuteCommandSync inherits those changes.
                SetupEnvironment(arguments);

            }

            /// <summary>
            /// Solver engine constructor
            /// </summary>
            /// <param name="analysis"></param>
            /// <param name="model"></param>
            /// <param name="progressFunc"></param>
            public SolverEngine(IAnalysis analysis, WBLSDynaModel model, Func<int, string, bool> progressFunc)
                : this(analysis, model)
            {
                _progressFunc = progressFunc;
                // Without this subscription _complete is null, and RunSolver and
                // ExecuteCommandSync() skip it.
                Completed += OnSolutionCompleted;
            }

            /// <summary>
            /// Get the list of conditions that will feed the commandLineFactory classes.
            /// </summary>
            /// <param name="model">to read the values from</param>
            /// <returns></returns>
            protected List<Tuple<string, string>> GetSolutionConditions(WBLSDynaModel model)
            {
                // Each model setting collapses to a two-valued string. Any precision other than
                // double counts as "Simple", any MPI library other than PCMPI counts as "MSMPI",
                // and SEC is "Yes" whenever the solve site is not local.
                var isPrestressed = model.IsPrestressedByMelmedex ? "Yes" : "No";
                // A zero allocation means none was given, and then the value "No" is passed on for
                // the MEMORY or MEMORY2 tag.
                var memoryAllocatedByUser = model.MemoryAllocatedByUser != 0 ? "Yes" : "No";
                var memory2AllocatedByUser = model.Memory2AllocatedByUser != 0 ? "Yes" : "No";
                var distrubtedSolution = model.DistributedSolution == "MPP" ? "MPP" : "SMP";
                var solverPrecision = model.SolverPrecision == LSDynaSolverExtension.ID_SolverPrecision_Double
                    ? "Double"
                    : "Simple";
                var mpiType = model.MpiLibrary == "PCMPI" ? "PCMPI" : "MSMPI";
                var isSolveOnComputationSite = model.Access.GetSolveProcessSiteType() == MechanicalTools.SolveProcessSiteType.Local ? "No" : "Yes";

                // The restart tuple comes from the virtual GetRestartCondition, so a derived class
                // can change which entries tagged with Restart receive a match.
                var result = new List<Tuple<string, string>>()
                {
                    GetRestartCondition(),
                    Tuple.Create("Prestress", isPrestressed),
                    Tuple.Create("Memory", memoryAllocatedByUser),
                    Tuple.Create("Memory2", memory2AllocatedByUser),
                    Tuple.Create("DistributedSolution", distrubtedSolution),
                    Tuple.Create("Precision", solverPrecision),
                    Tuple.Create("MPI", mpiType),
                    Tuple.Create("SEC", isSolveOnComputationSite)
                };

                return result;

            }

            /// <summary>
            /// The default is a fresh start, matching the Restart "No" tag on the
            /// AppendBaseArguments entry.
            /// </summary>
            protected virtual Tuple<string, string> GetRestartCondition()
            {
                return Tuple.Create("Restart", "No");
            }

            protected List<CommandLineFunc> GetCommandLineFuncs()
            {
                // Order matters in this list. The appending entries come first and build text such
                // as " I=job.k S= job.intfor x=2 NCPU=4". The MPP entries then put text in front
                // of that result, and the "-localonly " entry runs last, so its flag ends up at
                // the very start.
                List<CommandLineFunc> commandLineFuncs = new List<CommandLineFunc>()
                {
                    new CommandLineFunc(AppendBaseArguments, new List<Tuple<string, string>>() {Tuple.Create("Restart", "No")}),
                    new CommandLineFunc(AppendFileSizeArguments, new List<Tuple<string, string>>()),
                    new CommandLineFunc(AppendCPUArguments, new List<Tuple<string, string>>()
                    {
                        Tuple.Create("DistributedSolution", "SMP"),
                        Tuple.Create("SEC", "No")
                    }),
                    new CommandLineFunc(AppendPrestressArguments,
                        new List<Tuple<string, string>>() {Tuple.Create("Prestress", "Yes")}),
                    new CommandLineFunc(AppendMemoryArguments, new List<Tuple<string, string>>()
                    {
                        Tuple.Create("Memory", "Yes"),
                        Tuple.Create("SEC", "No")
                    }),
                    new CommandLineFunc(AppendMemory2Arguments, new List<Tuple<string, string>>()
                    {
                        Tuple.Create("Memory2", "Yes"),
                        Tuple.Create("DistributedSolution", "MPP"),
                        Tuple.Create("SEC", "No")
                    }),
                    //MPP CASES
                    new CommandLineFunc(Composition.Compose<string>(
                            AppendMPPArgumentsAtTheBeginning,
                            AppendAtTheBeginningMPPExecutableForDoublePrecision_PCMPI),
                        new List<Tuple<string, string>>()
                        {
                            Tuple.Create("DistributedSolution", "MPP"),
                            Tuple.Create("Precision", "Double"),
                            Tuple.Create("MPI", "PCMPI"), 
                            Tuple.Create("SEC", "No")

                        }),
                    new CommandLineFunc(Composition.Compose<string>(
                            AppendMPPArgumentsAtTheBeginning,
                            AppendAtTheBeginningMPPExecutableForDoublePrecision_MSMPI),
                        new List<Tuple<string, string>>()
                        {
                            Tuple.Create("DistributedSolution", "MPP"),
                            Tuple.Create("Precision", "Double"),
                            Tuple.Create("MPI", "MSMPI"),
                            Tuple.Create("SEC", "No")

                        }),
                    new CommandLineFunc(Composition.Compose<string>(
                            AppendMPPArgumentsAtTheBeginning,
                            AppendAtTheBeginningMPPExecutableForSimplePrecision_PCMPI),
                        new List<Tuple<string, string>>()
                        {
                            Tuple.Create("DistributedSolution", "MPP"),
                            Tuple.Create("Precision", "Simple"),
                            Tuple.Create("MPI", "PCMPI"),
                            Tuple.Create("SEC", "No")
                        }),
                    new CommandLineFunc(Composition.Compose<string>(
                            AppendMPPArgumentsAtTheBeginning,
                            AppendAtTheBeginningMPPExecutableForSimplePrecision_MSMPI),
                        new List<Tuple<string, string>>()
                        {
                            Tuple.Create("DistributedSolution", "MPP"),
                            Tuple.Create("Precision", "Simple"),
                            Tuple.Create("MPI", "MSMPI"),
                            Tuple.Create("SEC", "No")
                        }),
                    new CommandLineFunc(
                            AppendMPPLocalSolutionArgumentsAtTheBeginning,
                        new List<Tuple<string, string>>()
                        {
                            Tuple.Create("DistributedSolution", "MPP"),
                            Tuple.Create("SEC", "No")
                        }),
                };
                return commandLineFuncs;
            }
            protected List<CommandLineFunc> GetExecutableFuncs()
            {
                // This list is folded from an empty string. The SMP entries join the bin directory
                // with "lsdyna_dp" or "lsdyna_sp", while the MPP entries give a launcher name; for
                // MPP, the solver binary itself is placed in the arguments instead.
                List<CommandLineFunc> result = new List<CommandLineFunc>()
            {
                new CommandLineFunc(Composition.Compose<string>(AddMelmedexPathToExecutable, GetDoublePrecisionSMPExecutableWithoutExtension),
                        new List<Tuple<string, string>>()
                        {
                            Tuple.Create("DistributedSolution", "SMP"),
                            Tuple.Create("Precision", "Double"),
                        }),
                new CommandLineFunc(Composition.Compose<string>(AddMelmedexPathToExecutable, GetSimplePrecisionSMPExecutableWithoutExtension),
                        new List<Tuple<string, string>>()
                        {
                            Tuple.Create("DistributedSolution", "SMP"),
                            Tuple.Create("Precision", "Simple"),
                        }),
                new CommandLineFunc(GetMPIRun,
                        new List<Tuple<string, string>>()
                        {
                            Tuple.Create("DistributedSolution", "MPP"),
                            Tuple.Create("MPI", "PCMPI")
                        }),
                new CommandLineFunc(GetMPIExec,
                        new List<Tuple<string, string>>()
                        {
                            Tuple.Create("DistributedSolution", "MPP"),
                            Tuple.Create("MPI", "MSMPI")
                        }),
            };

                return result;
            }

            protected List<ActionFunc> GetEnvironmentFuncs()
            {
                // Only MPP runs with PCMPI get an environment action, and that action sets
                // MPI_ROOT and extends Path.
                List<ActionFunc> result = new List<ActionFunc>()
            {
                new ActionFunc(AddMPIRootToPath, new List<Tuple<string, string>>()
                        {
                            Tuple.Create("DistributedSolution", "MPP"),
                            Tuple.Create("MPI", "PCMPI")
                        })
            };
                return result;
            }

            private void AddMPIRootToPath()
            {
                // A machine-wide MPI_ROOT takes precedence. A process-level value is built from
                // the bundled MPI folder only when the machine has none.
                if (String.IsNullOrEmpty(Environment.GetEnvironmentVariable("MPI_ROOT", EnvironmentVariableTarget.Machine)))
                {
                    String awproot_env_name = ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableName;
                    // The folder name depends on model.GetVersion(). Versions 16, 17 and 18 pick
                    // their own folder names and any other version keeps the default; version 18
                    // also switches from the Platform subtree to the INTEL one.
                    string mpirootversion = "9.1";
                    if (this._model.GetVersion() == 16)
                    {
                        mpirootversion = "9.1.2.1";
                    }
                    if (this._model.GetVersion() == 17)
                    {
                        mpirootversion = "9.1.3.1";
                    }
                    if(this._model.GetVersion() == 18)
                    {
                        mpirootversion = "5.1.3.180";
                    }
                    string mpiroot = string.Format("%{0}%\\commonfiles\\MPI\\Platform\\{1}\\%MELMEDEX_SYSDIR%", awproot_env_name, mpirootversion);
                    if (this._model.GetVersion() == 18)
                    {
                        mpiroot = string.Format("%{0}%\\commonfiles\\MPI\\INTEL\\{1}\\%MELMEDEX_SYSDIR%", awproot_env_name, mpirootversion);
                    }
                    string mpiPath = Environment.ExpandEnvironmentVariables(mpiroot);
                    // The variable is set for this process only, so the machine setting is left
                    // unchanged and the solver started later sees the value.
                    Environment.SetEnvironmentVariable("MPI_ROOT", mpiPath, EnvironmentVariableTarget.Process);
                }
                // The MPI bin folder is appended after the existing entries, so folders already on
                // Path are searched before it.
                string path = Environment.GetEnvironmentVariable("Path", EnvironmentVariableTarget.Process) + ";" + Environment.ExpandEnvironmentVariables("%MPI_ROOT%\\bin\\");
                Environment.SetEnvironmentVariable("Path", path, EnvironmentVariableTarget.Process);
            }

            private string AddMelmedexPathToExecutable(string arg)
            {
                // Path.Combine joins the bin directory and the name. A rooted name would replace
                // the directory entirely.
                return Path.Combine(_binDirectory, arg);
            }

            private string GetMPIExec(string arg)
            {
                // The incoming text is ignored; the launcher is found through Path by its bare
                // name.
                return "mpiexec";
            }

            private string GetMPIRun(string arg)
            {
                // For version 18, MPI_ROOT is pointed at the INTEL folder for this process,
                // overwriting any earlier value, and the full path to the launcher is returned.
                // Every other version returns "mpirun" for lookup through Path.
                if (this._model.GetVersion() == 18)
                {
                    string version = "5.1.3.180";
                    string awproot_env_name = ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableName;
                    string mpiroot = string.Format("%{0}%\\commonfiles\\MPI\\INTEL\\{1}\\%MELMEDEX_SYSDIR%", awproot_env_name, version);
                    string mpiPath = Environment.ExpandEnvironmentVariables(mpiroot);
                    Environment.SetEnvironmentVariable("MPI_ROOT", mpiPath, EnvironmentVariableTarget.Process);
                    string mpiroot2 = Environment.ExpandEnvironmentVariables("%MPI_ROOT%\\bin\\");
                    string mpirun = mpiroot2 + "mpiexec.exe";
                    // On Unix the same folder, written with the platform's separator.
                    return PlatformID.Unix == Environment.OSVersion.Platform ? mpirun.Replace('\\', Path.DirectorySeparatorChar) : mpirun;
                }
                return "mpirun";
            }

            //********* STUFF THAT HAVE TO BE OVERWRITTEN BY FEATURE UPGRADE CLASSES

            protected virtual string AppendBaseArguments(string arguments)
            {
                // Produces " I=<input> S= <interface>"; the space after "S=" is part of the text
                // the solver receives. Derived classes override this method to change the leading
                // arguments.
                return arguments + " I=" + _inputFileName + " S= " + _interfaceFile;
            }

            private string AppendCPUArguments(string arguments)
            {
                // With _ncpus equal to 4, this appends " NCPU=4".
                return arguments + " NCPU=" + _ncpus;
            }

            private string AppendPrestressArguments(string arguments)
            {
                // Appends the model's stress-initialization file name, with the same space after
                // "M=" as there is after "S=".
                return arguments + " M= " + _model.StressInitializationFileName;
            }

            private string AppendMemoryArguments(string arguments)
            {
                // The value is taken as megabytes: a _memory of 200 gives " MEMORY=200M".
                return arguments + " MEMORY=" + _memory + "M";
            }

            private string AppendFileSizeArguments(string arguments)
            {
                // Appends the binary file size factor as a whole number, for example " x=2".
                return arguments + " x=" + _filesizescalefactor;
            }

            private string AppendMemory2Arguments(string arguments)
            {
                // Works like AppendMemoryArguments, but uses the second allocation: a _memory2 of
                // 50 gives " MEMORY2=50M".
                return arguments + " MEMORY2=" + _memory2 + "M";
            }

            private static string GetDoublePrecisionSMPExecutableWithoutExtension(string command)
            {
                // The incoming text goes after the base name, so an empty input gives "lsdyna_dp".
                return "lsdyna_dp" + command;
            }

            private static string GetSimplePrecisionSMPExecutableWithoutExtension(string command)
            {
                return "lsdyna_sp" + command;
            }

            public string AppendMPPArgumentsAtTheBeginning(string arguments)
            {
                // No space follows the count. With 4 CPUs and input " \"solver\" I=...", the
                // result is "-np 4 \"solver\" I=...", so the input must begin with a space, as the
                // executable prefixes do.
                return "-np " + _ncpus + arguments;
            }

            private string AppendMPPLocalSolutionArgumentsAtTheBeginning(string arguments)
            {
                // Unlike "-np", this flag carries its own trailing space, so it stays separate
                // from the text that follows.
                return "-localonly " + arguments;
            }

            private string AppendAtTheBeginningMPPExecutableForSimplePrecision_PCMPI(string arguments)
            {
                // Version 18 uses the impi build. The quotes keep a bin path that contains spaces
                // as a single argument, and the leading space lets the result follow "-np N".
                if (this._model.GetVersion() == 18)
                {
                    return " \"" + AddMelmedexPathToExecutable("lsdyna_mpp_sp_impi.exe") + "\" " + arguments;
                }
                return " \"" + AddMelmedexPathToExecutable("lsdyna_mpp_sp_pcmpi.exe") + "\" " + arguments;
            }

            private string AppendAtTheBeginningMPPExecutableForDoublePrecision_PCMPI(string arguments)
            {
                // This mirrors the single-precision PCMPI prefix, with version 18 again choosing
                // the impi build.
                if (this._model.GetVersion() == 18)
                {
                    return " \"" + AddMelmedexPathToExecutable("lsdyna_mpp_dp_impi.exe") + "\" " + arguments;
                }
                return " \"" + AddMelmedexPathToExecutable("lsdyna_mpp_dp_pcmpi.exe") + "\" " + arguments;
            }

            private string AppendAtTheBeginningMPPExecutableForSimplePrecision_MSMPI(string arguments)
            {
                // MSMPI builds have no version switch; only the precision chooses the binary.
                return " \"" + AddMelmedexPathToExecutable("lsdyna_mpp_sp_msmpi.exe") + "\" " + arguments;
            }

            private string AppendAtTheBeginningMPPExecutableForDoublePrecision_MSMPI(string arguments)
            {
                return " \"" + AddMelmedexPathToExecutable("lsdyna_mpp_dp_msmpi.exe") + "\" " + arguments;
            }

            /// <summary>
            /// build the arguments
            /// </summary>
            /// <param name="conditions">restart conditions</param>
            /// <returns></returns>
            public string BuildCommandLineArgs(List<Tuple<string, string>> conditions)
            {
                // The list is folded left to right from an empty string. Each CommandLineFunc
                // receives the conditions and the text so far and returns the next text, so the
                // last entry's output is the final argument string.
                return dict.ContainsKey(Arguments) ? dict[Arguments].Aggregate("", (current, commandLineFunc) => commandLineFunc.Invoke(conditions, current)) : "";
            }

            /// <summary>
            /// Get the process name
            /// </summary>
            /// <param name="conditions">restart conditions settings</param>
            /// <returns></returns>
            public string GetProcessName(List<Tuple<string, string>> conditions)
            {
                // This is the same fold over the executable list. Its result becomes _dyna, the
                // file name passed to Process.
                return dict.ContainsKey(Executable) ? dict[Executable].Aggregate("", (current, commandLineFunc) => commandLineFunc.Invoke(conditions, current)) : "";
            }

            /// <summary>
            /// setup the enviroment for the solver to run.
            /// </summary>
            /// <param name="conditions"></param>
            public void SetupEnvironment(List<Tuple<string, string>> conditions)
            {
                if (dict2.ContainsKey(EnvironmentString))
                {
                    // Actions receive only the conditions and return nothing, and they run in list
                    // order.
                    var Actions = dict2[EnvironmentString];
                    foreach (var action in Actions)
                    {
                        action.Invoke(conditions);
                    }
                }
            }
            /******** THE ABOVE CHANGES ACCORDING TO THE PROCESS AND ARCHITECTURE********/

            public string CommandArguments
            {
                get { return _cmdargs; }
            }

            public string SolverString
            {
                get { return _lsdyna; }
            }

            public string MPIRun
            {
                get { return _mpirun; }
            }

            #region Classes Private Variables.

            private readonly string _inputFileName;
            protected readonly string _interfaceFile;
            /// <summary>
            /// Holds the default solver folder, or the custom folder when one was set in the
            /// environment.
            /// </summary>
            private string _binDirectory;
            /// <summary>
            /// _dyna holds the executable or launcher and _cmdargs the full argument string; both
            /// are set once by the constructor.
            /// </summary>
            protected string _dyna;
            private string _lsdyna;
            protected string _cmdargs;
            /// <summary>
            /// _messagReader is the solver's redirected stdout; it is set on the solve thread and
            /// read by the polling thread. _solveOutWriter writes solve.out and is opened by the
            /// watcher or by the poll. Run closes both.
            /// </summary>
            private StreamReader _messagReader;
            private StreamWriter _solveOutWriter;
            private IAnalysis _analysis;

            private WBLSDynaModel _model;
            protected long _memory;
            private long _filesizescalefactor;
            private long _memory2;

            /// <summary>
            /// Marked volatile so the two monitor loops running on other threads see Run's stop
            /// request.
            /// </summary>
            private volatile bool _terminate;
            /// <summary>
            /// Counts the spins of Run's wait loop. The field is static, so all instances share it.
            /// </summary>
            private static int _calls;
            protected long _ncpus;

            private string _messageFileName;
            private bool _custombin = false;
            /// <summary>
            /// Backing delegate for Completed; it stays null when nobody has subscribed.
            /// </summary>
            private CompletedEventHandler _complete;

            #endregion

            #region external imported

            /// <summary>
            /// Get the current thread for a process
            /// </summary>
            /// <returns>the current thread</returns>
            [DllImport("kernel32")]
            private static extern IntPtr GetCurrentThread();

            /// <summary>
            /// Lock a thread in a specific processor  
            /// </summary>
            /// <param name="hThread">the thread</param>
            /// <param name="dwThreadAffinityMask">1 lock it in the first processor</param>
            /// <returns></returns>

            [DllImport("kernel32")]
            private static extern IntPtr SetThreadAffinityMask(IntPtr hThread,
                                            IntPtr dwThreadAffinityMask);

            #endregion external imported

            #region Extra features to keep backwards compatibility.

            /// <summary>
            /// Only RunSolver sets this, and only to true, when the exit code is zero and the
            /// message file check passes. Nothing in this class sets it back to false.
            /// </summary>
            public bool SolutionStatus { get; set; }

            private bool RunWasSucessFull()
            {
                // The default is true, so a missing message file, or one containing neither
                // banner, counts as success.
                bool ExitCode = true;
                if (File.Exists(_messageFileName))
                {
                    // The scan reads a copy in the current directory, which is overwritten each
                    // time, so the solver's own message file is never opened here.
                    File.Copy(_messageFileName, "solution.check", true);

                    FileStream fileStream = new FileStream("solution.check", FileMode.Open, FileAccess.Read);
                    try
                    {
                    StreamReader reader = new StreamReader(fileStream);
                    // The first banner found ends the scan. An error banner that appears before a
                    // normal one therefore decides the result as failure.
                    while (!reader.EndOfStream)
                    {
                        String Check = reader.ReadLine();
                        if (Check != null && Check.Contains("E r r o r   t e r m i n a t i o n"))
                        {
                            ExitCode = false;
                            break;
                        }
                        if (Check != null && Check.Contains("N o r m a l    t e r m i n a t i o n"))
                        {
                            if (_model.DistributedSolution == "MPP")
                            {
                                // MPP runs call SolverController.ConvertBinoutToAscii before the
                                // tracker files are written.
                                SolverController.ConvertBinoutToAscii();
                            }
                            // The history files come first and the failed-tracker report last,
                            // because the report reads the list that the history write fills.
                            writeTrackerFiles();
                            writeGstFile();
                            ReportFailedTrackers();
                            break;
                        }
                    }
                    }
                    finally
                    {
                        fileStream.Close();
                    }
                }
                return ExitCode;
            }

            #endregion Extra features to keep backwards compatibility.

            #region Method to run the solver.

            /// <summary>
            /// Run the solver.
            /// </summary>
            private bool RunSolver()
            {
                // This runs on the thread that Run starts with BeginInvoke and blocks until the
                // solver process exits.
                string command = _dyna;
                var success = ExecuteCommandSync(command);
                // Completion is raised before the message file is checked, so the callback shows
                // 100 percent even when the banner later reports an error.
                if (_complete != null)
                {
                    _complete(this);
                }
                // The progress handler is detached after one solve, so a later Run on the same
                // instance raises no 100 percent through it.
                Completed -= OnSolutionCompleted;
                // The message file is checked only after exit code 0, because the && skips
                // RunWasSucessFull otherwise.
                if (success && RunWasSucessFull())
                {
                    SolutionStatus = true;
                }

                return success;
            }

            public void Run()
            {
                // BeginInvoke runs RunSolver on a pool thread. Run itself does not return until
                // that solve and both monitor loops have finished.
                SolveDelegate solveDelegate = RunSolver;
                IAsyncResult solveResult = solveDelegate.BeginInvoke(null, null);

                string analysisDirectory = _analysis.WorkingDir;

                // The watcher opens solve.out as soon as a file with the message file name is
                // created or changed in the working directory.
                var fsWatcher = new FileSystemWatcher
                {
                    Path = analysisDirectory,
                    Filter = _messageFileName, EnableRaisingEvents = true
                };

                fsWatcher.Created += OnMessageFileChanged;
                fsWatcher.Changed += OnMessageFileChanged;

                // The two monitor loops run on their own threads with the same interval: one
                // reports progress and handles cancel, and the other drains the solver's output.
                MonitorDelegate progression = UpdateAndCheckProgression;
                MonitorDelegate poll = Poll;


                IntPtr threadNumber, poll_threadNumber;
                GetCurrentThread();

                int millisecondsTimeout = 2500;
                try
                {
                    ISimulationDataAccess access = _model.Access;
                    // The interval in seconds is converted to milliseconds. For example, 2.7 s
                    // becomes 2700 ms. If reading it fails, 2500 ms is kept.
                    millisecondsTimeout = (int)((double)access.SolutionUpdateInterval.GetConvertedValue("s") * 1000);
                }
                catch (Exception)
                {

                }

                IAsyncResult progressResult = progression.BeginInvoke(out threadNumber, millisecondsTimeout, null, null);
                IAsyncResult pollingResult = poll.BeginInvoke(out poll_threadNumber, millisecondsTimeout, null, null);

                // Busy-waits on the solve thread; the counter only records how many spins
                // occurred.
                while (!solveResult.IsCompleted)
                {
                    _calls++;
                }

                // EndInvoke rethrows anything that RunSolver threw, and an exception here leaves
                // the monitor loops running.
                solveDelegate.EndInvoke(solveResult);//Call EndInvoke to retrieve the results.            
                // The solve is over: a late event of the message file would open solve.out again (FileMode.Create),
                // emptying the one the results check copies.
                fsWatcher.Dispose();
                _terminate = true;//Setting to true to terminate the inner thread.            
                // Both loops sleep a full interval between rounds. After _terminate is set, these
                // two calls can wait up to about one interval, 2.5 s with the default, before
                // returning.
                progression.EndInvoke(out threadNumber, progressResult);//Call EndInvoke to wait for the asynchronous call to complete.                        
                poll.EndInvoke(out poll_threadNumber, pollingResult);//Call EndInvoke to wait for the asynchronous call to complete.

                //Setting again to false, in case of repetition of Solution cycle.            
                _terminate = false;
                // The streams are closed only after both loops have ended, so the poll thread is
                // no longer copying. Nulling them lets the next Run open fresh ones.
                if (_solveOutWriter != null)
                {
                    _solveOutWriter.Close();
                    _solveOutWriter = null;
                }
                if (_messagReader != null)
                {
                    _messagReader.Close();
                    _messagReader = null;
                }
            }

            /// <summary>
            /// Get the _progress from the solution.
            /// </summary>
            /// <returns></returns>
            int GetProgression()
            {
                // Returns a fixed 50 each round, so the progress bar stays at 50 until completion
                // reports 100.
                return 50;
            }

            // Read the status.out file
            // Promising but time estimation doesn't always works.
            int GetFileProgression(long elapsed)
            {
                const string filename = "status.out";
                string file = Path.Combine(_analysis.WorkingDir, filename);

                // A missing file, fewer than two lines, or a last line without the expected prefix
                // or "sec" all give 0.
                if (!File.Exists(file))
                {
                    return 0;
                }

                string[] lines = File.ReadAllLines(file);
                if (!lines.Any())
                {
                    return 0;
                }

                int lineCount = lines.Count();

                if (lineCount < 2)
                {
                    return 0;
                }

                string pattern = " estimated clock time to complete  =      ";

                string lastLine = lines[lineCount - 1];

                if (!lastLine.StartsWith(pattern))
                {
                    return 0;
                }

                // The prefix is stripped and only the text before "sec" is kept. Convert.ToInt32
                // must read that text as a whole number: surrounding spaces are accepted, but a
                // decimal point throws FormatException.
                string unparsedLine = lastLine.Replace(pattern, "");
                int indexOfSeconds = unparsedLine.IndexOf("sec", StringComparison.InvariantCulture);

                if (indexOfSeconds == -1)
                {
                    return 0;
                }

                string clockTime = unparsedLine.Substring(0, indexOfSeconds);
                int timeToCompleteInSec = Convert.ToInt32(clockTime);

                // The percent done is elapsed over elapsed plus remaining, in the same unit. For
                // example, 30 elapsed and 90 left give 30/120, which is 25.
                var value = (int)(((double)elapsed / (timeToCompleteInSec + elapsed)) * 100);

                return value;
            }

            /// <summary>
            /// This public synchronous path runs the solver and raises Completed. Unlike RunSolver,
            /// it does not detach the handler, check the message file or set SolutionStatus.
            /// </summary>
            public bool ExecuteCommandSync()
            {
                string command = _dyna;
                var success = ExecuteCommandSync(command);
                if (_complete != null)
                {
                    _complete(this);
                }
                return success;
            }

            /// <summary>
            /// Execute the cmd command synchronously.
            /// </summary>
            /// <param name="command">The command.</param>
            private bool ExecuteCommandSync(object command)
            {
                // The stack size is set only when KMP_STACKSIZE is unset, so a value already
                // present is kept.
                if (String.IsNullOrEmpty(Environment.GetEnvironmentVariable("KMP_STACKSIZE", EnvironmentVariableTarget.Process)))
                {
                    Environment.SetEnvironmentVariable("KMP_STACKSIZE", 4000000.ToString(CultureInfo.InvariantCulture), EnvironmentVariableTarget.Process);
                }
                //Internal Licensing 
                Environment.SetEnvironmentVariable("LSTC_LICENSE", "MELMEDEX", EnvironmentVariableTarget.Process);
                // A fixed license value is set first. With a custom solver folder, it is replaced
                // by the machine-level LSTC_LICENSE, or by "network" when the machine has none.
                if (_custombin)
                {
                    var LSTC_LICENSE = Environment.GetEnvironmentVariable("LSTC_LICENSE", EnvironmentVariableTarget.Machine);
                    if (string.IsNullOrEmpty(LSTC_LICENSE))
                    {
                        Environment.SetEnvironmentVariable("LSTC_LICENSE", "network", EnvironmentVariableTarget.Process);
                    }
                    else
                    {
                        Environment.SetEnvironmentVariable("LSTC_LICENSE", LSTC_LICENSE, EnvironmentVariableTarget.Process);
                    }

                }
                var success = false;
                Process lsdynaProcess;
                try
                {
                    // Redirecting the output streams requires UseShellExecute to be false. The
                    // file name is command.ToString() and the arguments are the string built in
                    // the constructor.
                    lsdynaProcess = new Process
                    {
                        StartInfo =
                    {
                        FileName = command.ToString(),
                        RedirectStandardOutput = true,
                        RedirectStandardError = true,
                        Arguments = _cmdargs,
                        UseShellExecute = false
                    }
                    };

                    // Add this: wait until process does its work
                    lsdynaProcess.StartInfo.CreateNoWindow = true;
                    // Stdout is read by the polling thread, which copies it into solve.out; stderr
                    // is read as it comes, so neither pipe fills before WaitForExit returns.
                    var errorOutput = new StringBuilder();
                    lsdynaProcess.ErrorDataReceived += (sender, e) => { if (e.Data != null) errorOutput.AppendLine(e.Data); };
                    // Start throws when the file cannot be found or run; the catch below prints
                    // the message and the method returns false.
                    lsdynaProcess.Start();
                    lsdynaProcess.BeginErrorReadLine();
                    // Storing stdout in the field lets the poll thread copy it while this thread
                    // waits. Until this line runs, the poll sees null and skips its copy.
                    _messagReader = lsdynaProcess.StandardOutput;

                    // The parameterless WaitForExit also waits for the asynchronous stderr reads
                    // to reach their end, so errorOutput is complete below.
                    lsdynaProcess.WaitForExit();
                    // Here the exit code alone decides success; the termination banner is checked
                    // later, by RunSolver.
                    if (lsdynaProcess.ExitCode == 0)
                    {
                        success = true;
                    }
                    else
                    {
                        // Stderr is collected while the solver runs, and its content is logged
                        // only for a non-zero exit code.
                        string errorLine = errorOutput.ToString();
                        // Each cast can yield null, and when any link in the chain is missing the
                        // error text is dropped without logging.
                        var exten = _analysis.Solver.Extension as Extension;
                        if (exten != null)
                        {
                            var extensionAPI = exten.ExtensionAPI as MechanicalExtensionAPI;
                            {
                                if (extensionAPI != null)
                                {
                                    var mechapp = extensionAPI.Application as MechanicalApplication;
                                    if (mechapp != null)
                                        mechapp.LogError(errorLine);
                                }
                            }
                        }
                    }

                }
                catch (Exception exception)
                {
                    // Any failure to start or wait on the process is written to the console and
                    // reported as false.
                    Console.WriteLine(exception.Message);
                }
                return success;
            }

            private void StartPolling()
            {
                // solve.out is opened here if the message file watcher has not created it yet,
                // so the stream is always drained.
                if (_messagReader != null)
                {
                    if (_solveOutWriter == null)
                    {
                        OnMessageFileChanged(this, null);
                    }
                    if (_solveOutWriter != null)
                    {
                        // CopyStream blocks until the solver closes stdout, so the first round
                        // that reaches it runs for the rest of the solve. Later rounds find the
                        // stream at its end and only copy solve.out again.
                        CopyStream(_messagReader, _solveOutWriter);
                        // solve.out is a relative path in the current directory, and its copy in
                        // the solver files folder is overwritten each round.
                        File.Copy("solve.out", Path.Combine(_model.SolverFilesDirectory, "solve.out"), true);
                    }
                }
            }

            #endregion Method to run the solver.

            #region Events, delegates, Methods that helps the Runs solver method.

            /// <summary>
            /// Solution events completed
            /// </summary>
            public event CompletedEventHandler Completed
            {
                add
                {
                    // These custom accessors store handlers in _complete, which RunSolver and
                    // ExecuteCommandSync invoke directly instead of through the event.
                    _complete += value;
                }
                remove
                {
                    _complete -= value;
                }
            }

            private static void CopyStream(StreamReader input, StreamWriter output)
            {
                // Reads up to 8192 characters at a time. Read returns 0 only at the end of the
                // stream, so the loop runs until the writing side closes.
                char[] chars = new char[8192];
                int len;
                while ((len = input.Read(chars, 0, chars.Length)) > 0)
                {
                    output.Write(chars, 0, len);
                }
            }

            /// <summary>
            /// On the message file being written and changed, write it in file.
            /// </summary>
            /// <param name="source"></param>
            /// <param name="e"></param>
            private void OnMessageFileChanged(object source, FileSystemEventArgs e)
            {
                try
                {
                    // Runs on watcher threads and from StartPolling. solve.out is opened only once
                    // per run, because FileMode.Create would empty it again.
                    if (_solveOutWriter == null)
                    {
                        FileStream solveOutReader = File.Open("solve.out", FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
                        // AutoFlush sends every write to the file, so the copy made in
                        // StartPolling sees the current output.
                        _solveOutWriter = new StreamWriter(solveOutReader) { AutoFlush = true };
                    }
                }
                catch (Exception exception)
                {
                    // When opening fails, the writer stays null, and the next watcher event or
                    // poll round tries again.
                    Console.WriteLine(exception);
                }
            }

            private void UpdateProgressBar(int value)
            {
                // Sends the value to the caller's callback with an empty message and ignores the
                // cancel result.
                _progressFunc(value, "");
            }

            private void OnProgressValueChanged(object sender, ProgressValueChangeEventArgs e)
            {
                // Forwards a progress event's value to the callback.
                UpdateProgressBar(e.Value);
            }

            private void OnSolutionCompleted(object sender)
            {
                // A finished solve is shown as 100 percent.
                UpdateProgressBar(100);
            }

            private void CreateSenseSwitch(string sw)
            {
                // The file is written in the solver files folder with the given text as its only
                // line, replacing any earlier file.
                string filePath = Path.Combine(_model.SolverFilesDirectory, "D3KIL");
                const FileMode fileMode = FileMode.Create;
                // This FileStream overload takes FileSystemRights, a Windows access-control type.
                FileStream fileStream = new FileStream(filePath, fileMode, FileSystemRights.FullControl, FileShare.ReadWrite, 8, FileOptions.Asynchronous);
                StreamWriter streamWriter = new StreamWriter(fileStream);
                streamWriter.WriteLine(sw);
                streamWriter.Close();
                fileStream.Close();

                try
                {
                    // A copy is placed in the current directory only when none exists there yet,
                    // and an IOException from that copy is swallowed.
                    if (!File.Exists("D3KIL"))
                        File.Copy(filePath, "D3KIL", true);
                }
                catch (IOException)
                {
                    //ignore
                }
            }

            /// <summary>
            /// Fake progression
            /// </summary>
            private void UpdateAndCheckProgression(out IntPtr thread, int millisecondsTimeout)
            {
                // The out value is the current-thread pseudo handle, which refers to whichever
                // thread uses it rather than to this thread specifically.
                thread = GetCurrentThread();
                while (!_terminate)
                {
                    // Do something while the solver solves.

                    var progress = GetProgression();

                    // A true return from the callback means the user asked to cancel.
                    var cancelation = _progressFunc(progress, "");

                    // Sleeping before acting on the answer delays the stop file by one interval,
                    // for example 2.5 s with the default. While the callback keeps returning true,
                    // the file is rewritten every round.
                    Thread.Sleep(millisecondsTimeout);
                    if (cancelation)
                        CreateSenseSwitch("sw1.");
                }
            }

            private void Poll(out IntPtr thread, int millisecondsTimeout)
            {
                thread = GetCurrentThread();
                // Calls StartPolling once per interval until Run sets _terminate.
                while (!_terminate)
                {
                    StartPolling();
                    Thread.Sleep(millisecondsTimeout);
                }
            }

            /// <summary>
            /// Do thread affinity
            /// </summary>
            /// <param name="thread"></param>
            private void SetThreadProcessorAffinity(IntPtr thread)
            {
                // here we check if we are on a multi cpu architecture.
                if (Environment.ProcessorCount > 1)
                {
                    // Mask 1 allows only the first processor; single-processor machines are left
                    // unchanged.
                    SetThreadAffinityMask(thread, new IntPtr(0x0001));
                }
            }

            #endregion Events, delegates, Methods that helps the Runs solver method.

            # region Cleaner Tracker Writer Methods [Private]

            public static string GetCurrentFileDirectory(string name, string scratchdirectory, string solverFilesDirectory)
            {
                // Prefers the scratch folder when the named file exists there: if "nodout" is in
                // scratch, scratch is returned, otherwise the other folder. Path.Combine rejects a
                // null scratch path.
                return File.Exists(Path.Combine(scratchdirectory, name)) ? scratchdirectory : solverFilesDirectory;
            }

            /// <summary>
            /// Set only from inside the assembly. writeTrackerFiles passes it on, so it must be set
            /// before a normal termination is processed.
            /// </summary>
            public string ScratchDirectory
            {
                get;
                internal set;
            }

            private void writeTrackerFiles()
            {
                writeInProcessTrackerFiles(_analysis, _model, ScratchDirectory);
            }

            /// <summary>
            /// Static and internal, so everything it uses arrives through its parameters, and
            /// failed trackers are recorded on the model.
            /// </summary>
            internal static void writeInProcessTrackerFiles(IAnalysis analysis, WBLSDynaModel model, string scratchDirectory)
            {
                string WorkingDir = analysis.WorkingDir;
                string unitSystem = model.UnitSystem;
                string solve = model.DistributedSolution;
                // The unit system is converted once into the form that NlHist.writeNlh expects,
                // and both history files use it.
                string wbSolUnits = TrackersUtils.GetWBSolutionInfoUnitSystem(unitSystem);

                string filenlh = Path.Combine(WorkingDir, "file.nlh");
                // Both history files are created up front, and each branch below closes its own
                // writer; the finally closes both on any path, a throwing one too.
                StreamWriter files = new StreamWriter(filenlh);
                string filenlh2 = Path.Combine(WorkingDir, "file2.nlh");
                StreamWriter files2 = new StreamWriter(filenlh2);
                try
                {
                //*.nlh extraction

                List<IResulChartDataObject> NlhTrackers = model.ResultCharts.FindAll(o =>
                                o.ResultChartType == ResultChartTypeEnum.NodalDisplacement ||
                                o.ResultChartType == ResultChartTypeEnum.NodalVelocity ||
                                o.ResultChartType == ResultChartTypeEnum.NodalAcceleration ||
                                o.ResultChartType == ResultChartTypeEnum.RSSNodalDisplacement ||
                                o.ResultChartType == ResultChartTypeEnum.RSSNodalVelocity ||
                                o.ResultChartType == ResultChartTypeEnum.RSSNodalAcceleration ||
                                o.ResultChartType == ResultChartTypeEnum.NodalForce ||
                                o.ResultChartType == ResultChartTypeEnum.NodalGeneralizedStrain ||
                                o.ResultChartType == ResultChartTypeEnum.CoordinateSystems || (int)o.ResultChartType == 196);
                // Suppressed trackers are removed; one of the chart types above is matched only by
                // its numeric value.
                if (NlhTrackers.Any()) { NlhTrackers.RemoveAll(o => o.Suppressed); }

                if (NlhTrackers.Any())
                {
                    // nodout is read from scratch when it is present there, else from the working
                    // directory. Its time values set the length that every nodal series must
                    // match.
                    Nodout dataOut = new Nodout();
                    var dir = GetCurrentFileDirectory("nodout", scratchDirectory, WorkingDir);
                    dataOut.Load(dir, solve, analysis.Solver);
                    List<INlhData> Data = new List<INlhData>();
                    List<double> t = dataOut.GetTimeValues();
                    int txt_num = t.Count;
                    foreach (var item in NlhTrackers)
                    {
                        var GeometryData = item.GeometrySelection;
                        //Required to get velocities, acceleraton
                        string label = TrackersUtils.GetValueString(item);

                        foreach (int id in GeometryData.Ids)
                        {
                            var nodes = new HashSet<int>();
                            // For each selected id, values are read for one node only: the first
                            // node the set yields from that region.
                            nodes.UnionWith(analysis.MeshData.MeshRegionById(id).NodeIds);

                            if (!nodes.Any()) continue;

                            var nlhDataValues = dataOut.GetValues(label, nodes.First());

                            // A series that is empty or has a different length is added to the
                            // failed list and left out. For example, with 101 time values, a
                            // series of 100 fails.
                            if (!nlhDataValues.Any() || nlhDataValues.Count != txt_num)
                            {
                                model._failedTrackersToReport.Add(item);
                                continue;
                            }

                            // One NlhData is added per geometry id, each tagged with the tracker's
                            // Id, so a tracker with two ids adds two series.
                            INlhData custom = new NlhData(item.Id, nlhDataValues);

                            Data.Add(custom);
                        }
                    }
                    // Nodal histories go into file2.nlh; when no tracker matched, the file is
                    // closed empty.
                    NlHist.writeNlh(files2, t, Data, wbSolUnits);
                    files2.Close();
                }
                else
                {
                    files2.Close();
                }

                // These chart types are matched by numeric value and read from glstat or matsum;
                // suppressed ones are removed next.
                List<IResulChartDataObject> rcForc_Binout_Models = model.ResultCharts.FindAll(o => (int)o.ResultChartType == 139 || (int)o.ResultChartType == 177 ||
                (int)o.ResultChartType == 178 || (int)o.ResultChartType == 179 || (int)o.ResultChartType == 175 || (int)o.ResultChartType == 174
                || (int)o.ResultChartType == 368 || (int)o.ResultChartType == 363 || (int)o.ResultChartType == 362
                || (int)o.ResultChartType == 364 || (int)o.ResultChartType == 365 || (int)o.ResultChartType == 366 || (int)o.ResultChartType == 367);
                if (rcForc_Binout_Models.Any()) { rcForc_Binout_Models.RemoveAll(o => o.Suppressed); }


                // These force chart types are read from rcforc, again with suppressed ones
                // removed.
                List<IResulChartDataObject> rcForc_Forces = model.ResultCharts.FindAll(o =>
                    (int)o.ResultChartType == 186 ||
                    (int)o.ResultChartType == 187 ||
                    (int)o.ResultChartType == 188);
                if (rcForc_Forces.Any()) { rcForc_Forces.RemoveAll(o => o.Suppressed); }

                List<IResulChartDataObject> rcForc_ContactForces = model.ResultCharts.FindAll(o =>
                    (int)o.ResultChartType == 189 ||
                    (int)o.ResultChartType == 190 ||
                    (int)o.ResultChartType == 191 && !o.Suppressed);

                List<IResulChartDataObject> rcForc_PlasticStrain = model.ResultCharts.FindAll(o =>
                    (int)o.ResultChartType == 347 ||
                    (int)o.ResultChartType == 348 ||
                    (int)o.ResultChartType == 349 ||
                    (int)o.ResultChartType == 246);

                var extension = analysis.Solver.Extension as Extension;
                if (extension != null)
                {
                    var extensionAPI = extension.ExtensionAPI as MechanicalExtensionAPI;

                    // file.nlh gets data only when the extension cast succeeds and at least one
                    // glstat/matsum or force tracker is present; otherwise it stays empty.
                    if (rcForc_Binout_Models.Any() || rcForc_Forces.Any())
                    {
                        var globStat = new Glstat();
                        var dirGls = GetCurrentFileDirectory("glstat", scratchDirectory, WorkingDir);
                        globStat.Load(dirGls, solve, analysis.Solver);

                        var matSum = new Matsum();
                        var dirMat = GetCurrentFileDirectory("matsum", scratchDirectory, WorkingDir);
                        matSum.Load(dirMat, solve, analysis.Solver);

                        // matsum's time values form the common axis, and they are also used for
                        // the rcforc series checked further down.
                        List<double> t = matSum.GetTimeValues();
                        int txt_num = t.Count;

                        //Different Results.
                        List<INlhData> Data = new List<INlhData>();
                        foreach (var item in rcForc_Binout_Models)
                        {
                            var GeometryData = item.GeometrySelection;
                            string label = TrackersUtils.GetValueString(item);

                            List<double> nlhDataValues;
                            // A tracker with no geometry reads the global value from glstat, while
                            // one with geometry reads through matsum's chart lookup.
                            if (GeometryData.Ids.Count == 0)
                            {
                                nlhDataValues = globStat.GetValues(label);
                            }
                            else
                            {
                                nlhDataValues = matSum.GetChartValues(item, label, extensionAPI, analysis);
                            }

                            if (!nlhDataValues.Any() || nlhDataValues.Count != txt_num)
                            {
                                model._failedTrackersToReport.Add(item);
                                continue;
                            }

                            var custom = new NlhData(item.Id, nlhDataValues);

                            Data.Add(custom);
                        }

                        //Forces
                        var rcfor = new RcForc();
                        // rcforc is located the same way as the other result files: scratch first,
                        // otherwise the working directory.
                        var fileNameRcFor = GetCurrentFileDirectory("rcforc", scratchDirectory, WorkingDir);
                        rcfor.Load(fileNameRcFor, solve, analysis.Solver);

                        foreach (var item in rcForc_Forces)
                        {
                            string label = TrackersUtils.GetValueString(item);

                            var nlhDataValues = rcfor.GetChartValues(item, label, extensionAPI, analysis);

                            // Force series are checked against matsum's time count, not against
                            // rcforc's own times.
                            if (!nlhDataValues.Any() || nlhDataValues.Count != txt_num)
                            {
                                model._failedTrackersToReport.Add(item);
                                continue;
                            }

                            var custom = new NlhData(item.Id, nlhDataValues);

                            Data.Add(custom);
                        }

                        // writing nlh
                        NlHist.writeNlh(files, t, Data, wbSolUnits);
                        // Both result families are written into one file that shares matsum's time
                        // axis.
                        files.Close();
                    }
                    else
                    {
                        files.Close();
                    }
                }
                else
                {
                    files.Close();
                }
                }
                finally
                {
                    files.Close();
                    files2.Close();
                }
            }

            private void writeGstFile()
            {
                writeInProcessGstFile(_model, _analysis);
            }

            /// <summary>
            /// Passes the analysis, the converted unit string and the solve type to
            /// Glstat.WriteGst.
            /// </summary>
            internal static void writeInProcessGstFile(WBLSDynaModel model, IAnalysis analysis)
            {
                string unitSystem = model.UnitSystem;
                string wbSolUnits = TrackersUtils.GetWBSolutionInfoUnitSystem(unitSystem);
                string solve = model.DistributedSolution;

                var globstat = new Glstat();
                globstat.WriteGst(analysis, wbSolUnits, solve);
            }

            #endregion
            private void ReportFailedTrackers()
            {
                // Every tracker collected in model._failedTrackersToReport goes to TrackersUtils,
                // and the list is not cleared here.
                List<IResulChartDataObject> failedTrackers = _model._failedTrackersToReport;
                TrackersUtils.ReportFailedTrackers(failedTrackers, _analysis);
            }
        }
    }
