// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Sec;
using Melmedex.Core.Commands;
using Melmedex.Core.Events;
using Melmedex.Core.Messaging;
using Melmedex.JobManager.Data;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Update;

namespace Melmedex.Addins.Infrastructure.Solving.SolverTaskObjects
{
    /// <summary>
    /// Runs a component's solver here, in the foreground: the add-in's starter prepares the process,
    /// the solver runs to its end, and the solvable data object takes the results back.
    /// </summary>
    public partial class SolverTaskUpdateStarter
    {
        private readonly SolverTaskCreator creator;

        public SolverTaskUpdateStarter(SolverTaskCreator creator) { this.creator = creator; }

        public UpdateState StartUpdate(ICanStartSolverTask starter, ComponentSolveSettingsEntity componentSolveSettingsEntity, UpdateOptions updateOptions)
        {
            SolverTask task = creator.CreateForegroundTask();
            var startTag = creator.CreateTaskStartTag(task, updateOptions);
            starter.BeforeStartSolverTask(task, startTag);
            var sandboxHook = starter as ISandboxHookDataObject;
            if (sandboxHook != null) sandboxHook.AfterCreateSandbox(task, startTag, task);

            ProcessStartInfo psi = starter.CreateProcessStartInfo(task, startTag, null);
            var arguments = new StringBuilder(psi.Arguments);
            var rsmStarter = starter as ICanStartSolverRsmTask;
            if (rsmStarter != null && rsmStarter.UseDirectArgumentWriting)
                rsmStarter.WriteArguments(task, startTag, false, a => arguments.Append(a));
            var secInput = new AddinSecInputWriter();
            var secCustomizer = starter as ICustomizeSecInput;
            if (secCustomizer != null)
                secCustomizer.AddAdditionalSecInputs(task, startTag, secInput, null, null, new LocalRun());
            string custom;
            if (string.IsNullOrEmpty(psi.FileName))
                psi.FileName = secInput.InputData.TryGetValue(creator.SolverTag + "CustomExecutable", out custom)
                    ? custom : SecPluginExecutables.GetExecutable(creator.SecPluginNames.First());
            psi.Arguments = arguments.ToString();
            psi.UseShellExecute = false;
            // The solver runs in its task's directory where the add-in names none.
            if (string.IsNullOrEmpty(psi.WorkingDirectory)) psi.WorkingDirectory = task.WorkingDirectory;

            task.Process = Process.Start(psi);
            task.Process.EnableRaisingEvents = true;
            starter.AfterStartSolverTask(task, startTag, task);
            while (!task.Process.WaitForExit(100))
            {
                if (task.RunInBackground)
                {
                    task.Process.Exited += (sender, e) => FinishInBackground(task);
                    return new UpdateState { State = UpdateState.StateCode.RunningInBackground };
                }
            }
            return Finish(task);
        }

        /// <summary>Finishes a run that went on in the background; its failure becomes a message for the user.</summary>
        private static void FinishInBackground(SolverTask task)
        {
            try
            {
                Finish(task);
            }
            catch (Exception e)
            {
                EventManager.FrameworkInstance.PublishAndWait(new StandardMessageEvent(MessageType.Error, e.Message, "Solver", string.Empty, null));
            }
        }

        /// <summary>Checks the solver's exit code and lets the solvable data object take the results back.</summary>
        private static UpdateState Finish(SolverTask task)
        {
            try
            {
                int exitCode = task.Process.ExitCode;
                var errors = task.Solvable as ISolverErrorProvider;
                if (exitCode != 0 && (errors == null || !errors.ShouldIgnoreNonzeroExitCode(new SolverErrorProviderShouldIgnoreData(exitCode, CommandCancellationStatus.NotCancelled))))
                {
                    if (errors != null) errors.ThrowDescriptiveErrorForExitCode(exitCode);
                    throw new InvalidOperationException("The solver ended with exit code " + exitCode + ".");
                }
                ReconnectResults results = task.Solvable.OnTaskReconnect(task, CommandCancellationStatus.NotCancelled);
                task.Solvable.OnSuccessfulUpdate(task, CommandCancellationStatus.NotCancelled);
                return new UpdateState { State = results.Succeeded ? UpdateState.StateCode.Succeeded : UpdateState.StateCode.Failed };
            }
            finally
            {
                task.Container.Remove(task);
            }
        }

        private sealed class LocalRun : IUadpInformationProvider
        {
            public bool IsRsmUadpUpdate { get { return false; } }
            public string ClusterType { get { return null; } }
            public bool ReuseSharedClusterDirectory { get { return false; } }
            public string PartialUncForWindowsLocalScratch { get { return null; } }
            public string MasterMachineName { get { return null; } }
        }
    }
}
