using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Threading;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ExternalLoad.Core.DataModel;
using Melmedex.Utilities;
using Locale = Melmedex.Core.Locale;

namespace Melmedex.ExternalLoad.Core
{
    /// <summary>
    /// Object for converting different Electronic CAD file types into .bool file format
    /// </summary>
    internal class ECADFileConverter
    {
        #region Constructor

        /// <summary>
        /// Constructor for a New ECAD Converter Object.
        /// </summary>
        /// <param name="fullFile"> The location of the given ECAD file.</param>
        /// <param name="targetDir">The location of the conversion directory.</param>
        internal ECADFileConverter(string fullFile, string targetDir)
        {
            this.fullFile = fullFile;
            this.targetDir = targetDir;
        }

        #endregion Constructor

        #region Member Variables

        private readonly string targetDir;
        private readonly string fullFile;
        private IProgressMonitor progressMonitor;
        private Process process;
        private string boolFile;

        /// <summary>
        /// Progress of the file conversion.
        /// </summary>
        internal IProgressMonitor Progress
        {
            get { return progressMonitor; }
            set { progressMonitor = value; }
        }

        /// <summary>
        /// An identifier for the file, used in the progress indicator
        /// </summary>
        internal string FileIdentifier { get; set; }

        #endregion Member Variables

        #region Public Methods

        /// <summary>
        /// Verifies the conversion of a ECAD file can be performed.
        /// </summary>
        /// <param name="fileType">The file type to verify</param>
        /// <exception cref="System.InvalidOperationException">Thrown if it is determined the conversion cannot be completed</exception>
        public static void VerifyCanConvertECADFile(int fileType)
        {
            switch (fileType)
            {
                case -1: //BOOL
                    break;

                case 0: //CADENCE
                case 3: //ODB++
                    VerifyTranslatorIsInstalled();
                    if (fileType == 0)
                    {
                        VerifyCadenceIsInstalled();
                    }

                    break;

                case 1: //ANF
                    break;

                case 2: //EDB
                    break;

                default:
                    throw new InvalidOperationException(Locale.Message.Format("ECAD File conversion failure. Unknown format."));
            }
        }

        /// <summary>
        /// Verifies the conversion of a ECAD .bool file can be performed.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Thrown if it is determined the conversion cannot be completed</exception>
        public static void VerifyCanConvertBOOLFile()
        {
            VerifyCanConvertECADFile(-1);
        }

        /// <summary>
        /// Verifies the conversion of a Cadence ECAD file can be performed.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Thrown if it is determined the conversion cannot be completed</exception>
        public static void VerifyCanConvertCADENCEFile()
        {
            VerifyCanConvertECADFile(0);
        }

        /// <summary>
        /// Verifies the conversion of a APD ECAD file can be performed.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Thrown if it is determined the conversion cannot be completed</exception>
        public static void VerifyCanConvertANFFile()
        {
            VerifyCanConvertECADFile(1);
        }

        /// <summary>
        /// Verifies the conversion of a EDB ECAD file can be performed.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Thrown if it is determined the conversion cannot be completed</exception>
        public static void VerifyCanConvertEDBFile()
        {
            VerifyCanConvertECADFile(2);
        }

        /// <summary>
        /// Verifies the conversion of an ODB++ ECAD file can be performed.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Thrown if it is determined the conversion cannot be completed</exception>
        public static void VerifyCanConvertODBPlusPlusFile()
        {
            VerifyCanConvertECADFile(3);
        }

        /// <summary>
        /// Checks that the translator can be run, which it currently always can.
        /// </summary>
        public static void VerifyTranslatorIsInstalled()
        {
            // No translator check currently required. ECAD File conversion always works.
            return;
        }

        /// <summary>
        /// Checks to see that the Cadence installation is accessible, and that necessary files are present
        /// </summary>
        /// <exception cref="System.IO.FileNotFoundException">Thrown when the Cadence installation cannot be found, or required files are not present</exception>
        public static void VerifyCadenceIsInstalled()
        {
            string cdsRoot = Environment.GetEnvironmentVariable("CDSROOT");
            if (cdsRoot == null)
            {
                throw new FileNotFoundException(Locale.Message.Format("Could not find Cadence install. Please ensure that you have Cadence installed."));
            }

            if (!Directory.Exists(cdsRoot))
            {
                throw new FileNotFoundException(Locale.Message.Format(
                    "Could not locate Cadence install specified by environment variable CDSROOT. Please ensure that the environment variable is pointing to the correct location."));
            }

            // No further verification currently required. Cadence sometimes requires more environment variables to be present, but
            // we cannot detect them all, as there is not a clear pattern.
        }

        public void ConvertECADToBOOLFormat(FormatType formatType, double sliver)
        {
            switch (formatType)
            {
                case FormatType.Bool:
                    ConvertBOOLFile();
                    break;

                case FormatType.Tgz:
                    ConvertODBPlusPlusFile(sliver);
                    break;

                case FormatType.Brd:
                case FormatType.Mcm:
                case FormatType.Sip:
                    ConvertCADENCEFile(sliver);
                    break;

                case FormatType.Anf:
                    ConvertANFFile(sliver);
                    break;

                default:
                    throw new ArgumentException(Locale.Message.Format("{0} is not a valid file for conversion to BOOL", this.fullFile));
            }
        }

        /// <summary>
        /// Converts a BOOL file.
        /// </summary>
        public void ConvertBOOLFile()
        {
            // Nothing to do...
            this.boolFile = this.fullFile;
        }

        /// <summary>
        /// Converts a Cadence ECAD file.
        /// </summary>
        public void ConvertCADENCEFile(double sliver)
        {
            ConvertECADFile(0, sliver);
        }

        /// <summary>
        /// Converts an APD ECAD file.
        /// </summary>
        public void ConvertANFFile(double sliver)
        {
            ConvertECADFile(1, sliver);
        }

        /// <summary>
        /// Converts an EDB ECAD file.
        /// </summary>
        public void ConvertEDBFile(double sliver)
        {
            ConvertECADFile(2, sliver);
        }

        /// <summary>
        /// Converts an ODB++ ECAD file.
        /// </summary>
        public void ConvertODBPlusPlusFile(double sliver)
        {
            ConvertECADFile(3, sliver);
        }

        public void BuildBoolFilePath()
        {
            this.boolFile = Path.ChangeExtension(this.fullFile, "bool");
            this.boolFile = Path.Combine(this.targetDir, Path.GetFileName(this.boolFile));
        }

        public void ConvertECADFile(int fileType, double sliver)
        {
            BuildBoolFilePath();

            try
            {
                VerifyCanConvertECADFile(fileType);
            }
            catch (Exception e)
            {
                throw new InvalidOperationException(Locale.Message.Format("Cannot translate {0} file.", this.fullFile), e);
            }

            // Setup the process execution information to execute the ECAD file converter.
            // Use Iceecad.exe located in Awp_Root/aisol/iceecad_gridcut
            string awpRoot = Environment.GetEnvironmentVariable(ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableName, EnvironmentVariableTarget.Process);
            if (awpRoot == null)
            {
                throw new InvalidOperationException(string.Format("{0} env var not found",
                    ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableName));
            }

            string binDir = Path.Combine(awpRoot, "aisol", "iceecad_gridcut");
            // The path has no extension, so Process.Start resolves it per platform; on Windows the
            // .exe is found by the usual search rules.
            var processStartInfo = new ProcessStartInfo(Path.Combine(binDir, "iceecad"));

            #region Environment Variables

            // AddEnvironmentVariable prepends, so the translator's own directory ends up ahead of
            // any inherited PATH entries.
            AddEnvironmentVariable(processStartInfo.EnvironmentVariables, "PATH", string.Format(CultureInfo.InvariantCulture, "\"{0}\"", binDir));

            string oaPluginDir;
            string libDir;
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // On Unix each later call for the same variable is prepended again, so the final
                // order is the reverse of the call order: here the python directory comes before
                // binDir.
                AddEnvironmentVariable(processStartInfo.EnvironmentVariables, "PATH", string.Format(CultureInfo.InvariantCulture, "\"{0}\"", Path.Combine(binDir, "lib/python/lnx86/python")));

                libDir = Path.Combine(awpRoot, "Electronics/Linux64");
                oaPluginDir = Path.Combine(libDir, "common/oa/data/plugins");

                AddEnvironmentVariable(processStartInfo.EnvironmentVariables, "OA_PLUGIN_PATH", string.Format(CultureInfo.InvariantCulture, "\"{0}\"", oaPluginDir));
                AddEnvironmentVariable(processStartInfo.EnvironmentVariables, "LD_LIBRARY_PATH", string.Format(CultureInfo.InvariantCulture, "\"{0}\"", binDir));
                AddEnvironmentVariable(processStartInfo.EnvironmentVariables, "LD_LIBRARY_PATH", string.Format(CultureInfo.InvariantCulture, "\"{0}\"", Path.Combine(binDir, "lib/python/lnx86/python")));
                AddEnvironmentVariable(processStartInfo.EnvironmentVariables, "LD_LIBRARY_PATH", string.Format(CultureInfo.InvariantCulture, "\"{0}\"", oaPluginDir));
                // LD_LIBRARY_PATH ends as libDir, the OA lib dir, the plugin dir, the python dir,
                // then binDir, followed by any inherited value, because each call prepends.
                AddEnvironmentVariable(processStartInfo.EnvironmentVariables, "LD_LIBRARY_PATH", string.Format(CultureInfo.InvariantCulture, "\"{0}\"", Path.Combine(libDir, "common/oa/lib/Linux64/opt")));
                AddEnvironmentVariable(processStartInfo.EnvironmentVariables, "LD_LIBRARY_PATH", string.Format(CultureInfo.InvariantCulture, "\"{0}\"", libDir));
                AddEnvironmentVariable(processStartInfo.EnvironmentVariables, "PYTHONPATH", string.Format(CultureInfo.InvariantCulture, "\"{0}\"", Path.Combine(binDir, "lib/python/lnx86/python")));
                AddEnvironmentVariable(processStartInfo.EnvironmentVariables, "PYTHONPATH", string.Format(CultureInfo.InvariantCulture, "\"{0}\"", Path.Combine(binDir, "lib/python/lnx86/python/lib-dynload")));
                // PYTHONHOME takes a single directory; it is only set once, so no separator is
                // ever inserted into it.
                AddEnvironmentVariable(processStartInfo.EnvironmentVariables, "PYTHONHOME", string.Format(CultureInfo.InvariantCulture, "\"{0}\"", Path.Combine(binDir, "lib/python/lnx86/python")));
            }

            string rdlenv = "0";
            // This is added on every platform, so unlike the Unix-only variables it is always
            // present in the child environment.
            AddEnvironmentVariable(processStartInfo.EnvironmentVariables, "SIWAVE_TRANSLATE_RDL_DESIGN", rdlenv);
            #endregion Environment Variables

            // The argument order is positional for the translator: type code, source, output base
            // name, output directory, then binDir twice. For example fileType 3, board.tgz and
            // sliver 0.5 give "3 \"board.tgz\" \"board\" ... 16 spike 0 ... sliver 0.5 ...".
            string arguments =
                string.Format(CultureInfo.InvariantCulture, "{0} \"{1}\" \"{2}\" \"{3}\" \"{4}\" \"{5}\" {6} spike 0 smooth 0 nocheckoverlap sliver {7} is_pkg 0 for_mech",
                //0 (for CADENCE), 1 (for ANF), 2 (for EDB), or 3 (for ODB++)
                fileType,

                // file to convert
                fullFile,

                // boolFile, remove extension
                Path.GetFileNameWithoutExtension(fullFile),

                // directory for the results
                targetDir,

                // path of Iceecad.exe
                binDir,

                // path of Iceecad.exe
                binDir,
                16,
                sliver);

            // combing arguments to the process execution information
            processStartInfo.Arguments = arguments;

            // setting target directory as working directory
            processStartInfo.WorkingDirectory = targetDir;
            processStartInfo.CreateNoWindow = true;
            processStartInfo.UseShellExecute = false;

            // Delete the existing import_log file, if present
            string progressFile = Path.ChangeExtension(this.boolFile, "import_log");
            // The progress reader picks up whatever log exists at this path, so a stale log from
            // an earlier run would replay old progress and errors.
            if (File.Exists(progressFile))
            {
                File.Delete(progressFile);
            }

            // Start off the Process. Then use the Wait() method on it,
            // so it doesn't finish off, or cause the application to respond.
            string allErrorMessages = string.Empty;
            // The field is assigned here so Stop on another thread can lock and kill it; Stop
            // called before this point would lock on null and throw.
            using (this.process = Process.Start(processStartInfo))
            {
                var progressReader = new ECADFileConversionProgressReader(progressFile, progressMonitor);
                progressReader.FileIdentifier = FileIdentifier;
                var progressThread = new Thread(progressReader.MonitorProgress);
                progressThread.Start();
                // Blocks the calling thread until the translator exits, whether normally or
                // because Stop killed it.
                this.process.WaitForExit();

                // We need to explicitly lock the process that was started to ensure
                // that the process object stays around until the thread finishes.
                lock (this.process)
                {
                    // Tell the thread to finish, and make sure it finishes before
                    // the process is disposed.
                    progressReader.RequestStop();
                    // Join makes sure the final UpdateProgress pass has run, so ErrorMessages is
                    // complete and no longer being written when it is read below.
                    progressThread.Join();
                }

                // Each message gets a trailing newline; with no errors the result is empty, and
                // the exception below then carries an empty message.
                allErrorMessages = progressReader.ErrorMessages.Aggregate(allErrorMessages, (current, errorMessage) => current + (errorMessage + '\n'));
            }

            // If the bool file is not created, throw an exception
            if (!File.Exists(this.boolFile))
            {
                throw new UserReadableFailureException(Locale.Message.Format("{0}", allErrorMessages));
            }
        }

        /// <summary>
        /// Stops/Kills the external ECAD File Converter.
        /// External Conversion Process and all child processes are killed.
        /// </summary>
        internal void Stop()
        {
            // Throws if Stop runs before ConvertECADFile has started the process, because
            // this.process is still null.
            lock (this.process)
            {
                // A process that already finished is left alone, and its output file is kept.
                if (this.process.HasExited)
                {
                    return;
                }

                // The BOOL file is kept open during the conversion process,
                // which makes deleting the file (in case the user stops the import process)
                // impossible. First we wait for the conversion to be stopped, and then we
                // will remove the bool file.

                // Request the conversion process to stop
                KillProcessAndChildren(this.process);

                // Wait for the process to exit before trying to delete the output .bool file
                this.process.WaitForExit();

                // Delete the output .bool file if it is incomplete
                if (File.Exists(this.boolFile))
                {
                    File.Delete(this.boolFile);
                }
            }
        }

        #endregion Public Methods

        #region Private Methods

        private static void AddEnvironmentVariable(StringDictionary environmentVariables, string envVar, string envVarValue)
        {
            char separator = ';';
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                separator = ':';
                envVarValue = envVarValue.Trim('"');
            }

            if (environmentVariables.ContainsKey(envVar))
            {
                // The new value is placed in front, e.g. existing "/a" plus "/b" gives "/b:/a" on
                // Unix.
                environmentVariables[envVar] = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", envVarValue, separator, environmentVariables[envVar]);
                return;
            }

            environmentVariables.Add(envVar, envVarValue);
        }

        /// <summary>
        /// Recurses depth-first through the tree, killing the deepest descendants first.
        /// </summary>
        private static void KillProcessAndChildren(Process process)
        {
            foreach (Process childProcess in GetProcessChildren(process))
            {
                KillProcessAndChildren(childProcess);
            }

            try
            {
                process.Kill();
            }
            catch (ArgumentException)
            {
                // The process was probably already finished.
            }
        }

        #region Get process children

        private static IEnumerable<Process> GetProcessChildren(Process process)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                return GetProcessChildrenOnUnix(process);
            }

            return GetProcessChildrenOnWindows(process);
        }

        private static IEnumerable<Process> GetProcessChildrenOnWindows(Process process)
        {
            // WMI lists direct children only; the recursion in KillProcessAndChildren reaches
            // grandchildren.
            var query = new ManagementObjectSearcher("Select * From Win32_Process Where ParentProcessID=" + process.Id);
            ManagementObjectCollection processList = query.Get();
            return
                processList.Cast<ManagementObject>()
                    .Select(mo => Process.GetProcessById(Convert.ToInt32(mo["ProcessID"], CultureInfo.InvariantCulture)));
        }

        private static IEnumerable<Process> GetProcessChildrenOnUnix(Process process)
        {
            foreach (Process currentProcess in Process.GetProcesses())
            {
                string line;
                // A process that exits during the scan makes this open throw, and the exception is
                // not caught here.
                using (var stat = new StreamReader("/proc/" + currentProcess.Id + "/stat"))
                {
                    line = stat.ReadLine();
                }

                if (string.IsNullOrEmpty(line))
                {
                    continue;
                }

                // Use the last parenthesis as the split point because the name still leaves us
                // executable directory and sometimes could have parenthesis in there as well.
                int last = line.LastIndexOf(')');
                // At most four parts are made, so the remaining stat fields stay unsplit in the
                // last element.
                string[] split = line.Substring(last).Split(new[] { ' ' }, 4);
                if (split.Length < 3)
                {
                    continue;
                }

                int parentProcessId = int.Parse(split[2]);
                if (parentProcessId == process.Id)
                {
                    yield return currentProcess;
                }
            }
        }

        #endregion Get process children

        #endregion Private Methods
    }
}
