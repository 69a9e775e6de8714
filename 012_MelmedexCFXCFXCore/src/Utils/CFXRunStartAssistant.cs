/*
 * Gathers everything one solver run needs and fixes it in the constructor, so every later call
 * reads the same values. The constructor reads the upstream input file, picks the run name, finds
 * the continue-from or initial-values file, reads the execution control and coupling settings, and
 * then builds the solver arguments from them. PopulateExecutionControl must write runInput.ccl
 * into the working directory before the solver starts, because the arguments name that file by a
 * relative path. The three file-list methods give the task's input, output and synchronized files,
 * and they use the same names as the arguments.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles;
using Melmedex.CFX.CFXCore.Data;
using Melmedex.CFX.Foundation.Utils;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.JobManager.Data;

namespace Melmedex.CFX.CFXCore.Utils
{
    /// <summary>
    /// Everything one solver run of a solution cell starts from, gathered when the update starts:
    /// the solver input file of the upstream setup, the run's name (the input file's name and the
    /// first free run number in the cell's folder), the solver's arguments, the execution control
    /// CCL written as runInput.ccl, the external files and the coupling service.
    /// </summary>
    internal class CFXRunStartAssistant
    {
        /// <summary>
        /// The name is relative both in the -ccl argument and in the input list, so the file must
        /// sit in the solver's working directory.
        /// </summary>
        internal const string RunInputCclFileName = "runInput.ccl";

        private readonly CFXSolutionSource solutionSource;
        private readonly RunStartExternalFileMap externalFileMap;
        private readonly string executionControl;
        private readonly string continueFromFile;
        private readonly string initialValuesFile;

        internal CFXRunStartAssistant(DataReference setupData, CFXSolutionSource solutionSource, ComponentSolveSettingsEntity settings,
            bool isContinueRun, RunStartExternalFileMap externalFileMap, bool isProjectOrDpUpdateViaRsm,
            string couplingServiceHost, int couplingServicePort, string couplingLicensingId, string couplingLicensingHost, int couplingLicensingPort)
        {
            if (solutionSource == null)
            {
                throw new ArgumentNullException("solutionSource");
            }
            this.solutionSource = solutionSource;
            // A null map becomes an empty one, so HasExternalFiles, the reference lists and
            // GetInputFileList need no null checks.
            this.externalFileMap = externalFileMap ?? new RunStartExternalFileMap();
            IFullContext context = CurrentContext.AsWriteContext;

            // The solver input file the upstream setup wrote.
            string defFile = null;
            if (setupData != null)
            {
                DataReference inputFile;
                // Each lock is held only while its own property is read. The input file's
                // container is then locked separately.
                using (context.ContainerReadLock(setupData.Container))
                {
                    inputFile = (DataReference)context.Project.GetProperty(setupData, "CFXSolverInputFile");
                }
                if (inputFile != null)
                {
                    using (context.ContainerReadLock(inputFile.Container))
                    {
                        defFile = (string)context.Project.GetProperty(inputFile, "Location");
                    }
                }
            }
            // A null setup, a missing input-file reference, an empty Location and a path with no
            // file on disk all end in this same user-readable failure.
            if (string.IsNullOrEmpty(defFile) || !File.Exists(defFile))
            {
                throw new UserReadableUpdateFailureException(Message.Format("The CFX Solver cannot start: the upstream Setup has no solver input file."));
            }
            CaseFile = new FileInfo(defFile);
            // The check ignores case, so "case.MDEF" counts as multi-configuration. That choice
            // sets the -mdef flag, the .mres names and the run folder name.
            IsMultiConfig = CaseFile.Extension.Equals(".mdef", StringComparison.OrdinalIgnoreCase);
            IsContinueRun = isContinueRun;
            IsProjectOrDpUpdateViaRsm = isProjectOrDpUpdateViaRsm;

            CellDirectory = solutionSource.GetCellDirectory(context);
            // The cell folder is created if it is absent, because PopulateExecutionControl may
            // fall back to writing there.
            Directory.CreateDirectory(CellDirectory);
            RunName = NextRunName(CellDirectory, Path.GetFileNameWithoutExtension(defFile), IsMultiConfig);

            // The results the run continues from, or starts from.
            if (isContinueRun && solutionSource.ResultsFile != null)
            {
                using (context.ContainerReadLock(solutionSource.ResultsFile.Container))
                {
                    continueFromFile = (string)context.Project.GetProperty(solutionSource.ResultsFile, "Location");
                }
            }
            else
            {
                // This branch also runs for a continue run whose solution has no results file yet,
                // so that run starts from initial conditions instead.
                DataReference initialFile = solutionSource.GetInitialConditionsFile(context);
                if (initialFile != null)
                {
                    using (context.ContainerReadLock(initialFile.Container))
                    {
                        initialValuesFile = (string)context.Project.GetProperty(initialFile, "Location");
                    }
                }
            }

            // A null CCL becomes "", so later code only has to test Length. Empty means no -ccl
            // argument and no runInput.ccl file.
            executionControl = solutionSource.GetExecutionControlCCL() ?? "";
            UseReplace = executionControl.StartsWith("&replace");
            // The prefix must be the very first characters. The builder gets the text after it
            // with leading spaces trimmed, for example "&replace  FLOW..." becomes "FLOW...". The
            // executionControl field itself keeps the prefix.
            ExecControlBuilder builder = new ExecControlBuilder(executionControl.Length == 0 || !UseReplace ? executionControl : executionControl.Substring("&replace".Length).TrimStart());
            HasMelmedexInstallationRootInCcl = builder.HasMelmedexInstallationRoot;
            // This is a case-sensitive substring test anywhere in the text. The next line makes
            // the same test against the external file keys.
            HasMelmedexInputFile = executionControl.Contains("MELMEDEX Input File");
            HasExternalMelmedexInputFile = this.externalFileMap.Keys.Any(k => k.Contains("MELMEDEX Input File"));

            // Without a host, all five coupling properties keep their defaults of null or 0, and
            // BuildArguments adds no coupling flags.
            if (!string.IsNullOrEmpty(couplingServiceHost))
            {
                SystemCouplingHost = couplingServiceHost;
                SystemCouplingPort = couplingServicePort;
                SystemCouplingLicensingId = couplingLicensingId;
                SystemCouplingLicensingHost = couplingLicensingHost;
                SystemCouplingLicensingPort = couplingLicensingPort;
            }

            // These come last because BuildArguments reads CaseFile, RunName, the continue or
            // initial file and the coupling host, which are all set above.
            AppRunInfo = new CFXAppInfo(CellDirectory, "cfx5solve");
            Arguments = BuildArguments();
        }

        /// <summary>The input file's name with the first run number that names no results or run folder yet: case_001, case_002, ...</summary>
        private static string NextRunName(string directory, string baseName, bool multiConfig)
        {
            // The search stops only when it finds a free number. For example, if case_001.res
            // exists and nothing named case_002 does, the result is case_002. The format pads to
            // three digits, so 7 becomes 007 and 1000 stays 1000.
            for (int number = 1; ; number++)
            {
                string name = String.Format("{0}_{1:000}", baseName, number);
                // A single-configuration run checks name.dir, while a multi-configuration run
                // checks a folder with the bare name. The .res.err check uses the same suffix for
                // both kinds.
                if (!File.Exists(Path.Combine(directory, name + (multiConfig ? ".mres" : ".res")))
                    && !File.Exists(Path.Combine(directory, name + ".res.err"))
                    && !Directory.Exists(Path.Combine(directory, name + (multiConfig ? "" : ".dir"))))
                {
                    return name;
                }
            }
        }

        private CUEAppArgList BuildArguments()
        {
            CUEAppArgList args = new CUEAppArgList();
            args.addArg(IsMultiConfig ? "-mdef" : "-def", CaseFile.FullName, true);
            args.addArg("-fullname", RunName, true);
            args.addArg("-batch");
            // This -ccl argument only appears when PopulateExecutionControl writes runInput.ccl,
            // because both test the same Length.
            if (executionControl.Length > 0)
            {
                args.addArg("-ccl", RunInputCclFileName, true);
            }
            // A continue file takes precedence. The constructor fills at most one of the two
            // fields, so at most one of these flags is passed.
            if (continueFromFile != null)
            {
                args.addArg("-continue-from-file", continueFromFile, true);
            }
            else if (initialValuesFile != null)
            {
                args.addArg("-initial-file", initialValuesFile, true);
            }
            if (SystemCouplingHost != null)
            {
                args.addArg("-schost", SystemCouplingHost, true);
                args.addArg("-scport", SystemCouplingPort.ToString(), false);
            }
            return args;
        }

        internal CUEAppArgList Arguments { get; private set; }

        internal CFXAppInfo AppRunInfo { get; private set; }

        internal string CellDirectory { get; private set; }

        internal string RunName { get; private set; }

        internal string OutputFile { get { return RunName + ".out"; } }

        /// <summary>
        /// This matches the folder name NextRunName checked when it chose the run name.
        /// </summary>
        internal string RunDirectoryName { get { return IsMultiConfig ? RunName : RunName + ".dir"; } }

        /// <summary>The solver input file the run starts from.</summary>
        internal FileInfo CaseFile { get; private set; }

        internal bool IsMultiConfig { get; private set; }

        internal bool IsContinueRun { get; private set; }

        internal bool IsProjectOrDpUpdateViaRsm { get; private set; }

        /// <summary>Whether the execution control replaces the one of the solver input file.</summary>
        internal bool UseReplace { get; private set; }

        internal string SystemCouplingHost { get; private set; }
        internal int SystemCouplingPort { get; private set; }
        internal string SystemCouplingLicensingId { get; private set; }
        internal string SystemCouplingLicensingHost { get; private set; }
        internal int SystemCouplingLicensingPort { get; private set; }

        internal bool HasExternalFiles { get { return externalFileMap.Count > 0; } }

        /// <summary>The external files the solver input file names (CCL path, file).</summary>
        internal List<KeyValuePair<string, string>> ExternalReferencesInCaseFile
        {
            // A key counts as named by the execution control if it appears anywhere in that text.
            // This list and the next one split the map with no overlap and no gap.
            get { return externalFileMap.Where(p => !executionControl.Contains(p.Key)).ToList(); }
        }

        /// <summary>The external files the execution control names (CCL path, file).</summary>
        internal List<KeyValuePair<string, string>> ExternalReferencesInRunInputCcl
        {
            get { return externalFileMap.Where(p => executionControl.Contains(p.Key)).ToList(); }
        }

        internal bool HasMelmedexInputFile { get; private set; }
        internal bool HasExternalMelmedexInputFile { get; private set; }
        internal bool HasMelmedexInstallationRootInCcl { get; private set; }

        /// <summary>Writes the execution control of the run into its working directory as runInput.ccl.</summary>
        internal void PopulateExecutionControl(IOwnWorkingDirectory sandboxDirectory)
        {
            // Nothing is written when there is no execution control, matching the absent -ccl
            // argument.
            if (executionControl.Length == 0)
            {
                return;
            }
            // When the sandbox has no working directory, the file goes into the cell folder
            // instead.
            string directory = sandboxDirectory.WorkingDirectory ?? CellDirectory;
            Directory.CreateDirectory(directory);
            // The full text is written, including any &replace prefix, and it overwrites an
            // earlier runInput.ccl.
            File.WriteAllText(Path.Combine(directory, RunInputCclFileName), executionControl);
        }

        /// <summary>
        /// This is a lazy iterator, so the fields are read when the caller enumerates it. The order
        /// is the case file, runInput.ccl, the continue or initial file, then the external files in
        /// map order.
        /// </summary>
        internal IEnumerable<TaskFileInfo> GetInputFileList(SolverTask task)
        {
            yield return new TaskFileInfo(CaseFile.FullName, "Input");
            if (executionControl.Length > 0)
            {
                yield return new TaskFileInfo(RunInputCclFileName, "Input");
            }
            if (continueFromFile != null)
            {
                yield return new TaskFileInfo(continueFromFile, "Input");
            }
            if (initialValuesFile != null)
            {
                yield return new TaskFileInfo(initialValuesFile, "Input");
            }
            foreach (string file in externalFileMap.Values)
            {
                yield return new TaskFileInfo(file, "Input");
            }
        }

        internal IEnumerable<TaskFileInfo> GetOutputFileList(SolverTask task)
        {
            // The error file suffix follows the configuration kind here, for example
            // case_002.mres.err.
            yield return new TaskFileInfo(RunName + (IsMultiConfig ? ".mres" : ".res"), "Output");
            yield return new TaskFileInfo(RunName + (IsMultiConfig ? ".mres.err" : ".res.err"), "Output");
            yield return TaskInfoFactory.CreateSolverTranscriptTaskFileInfo(task, OutputFile);
        }

        internal IEnumerable<TaskFileInfo> GetSynchronizeFileList(SolverTask task)
        {
            yield return TaskInfoFactory.CreateSolverTranscriptTaskFileInfo(task, OutputFile);
            // The run folder is synchronized together with the transcript, so its contents can be
            // followed while the solver runs.
            yield return new TaskFileInfo(RunDirectoryName, "Synchronize");
        }
    }
}
