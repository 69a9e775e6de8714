/*
 * Starts external command editor processes, either for a solver definition file or for a solver
 * run directory (directly or inside a sandbox). It tracks each live editor in a map keyed by the
 * full path it edits, so the same target is not opened twice. Callers normalize the target with
 * Path.GetFullPath, check the map, launch through LaunchCommandEditor and then register the
 * process with AddActiveEditor. The Exited handler removes a finished editor from the map, and
 * ShutdownAll kills every tracked process tree and empties the map. Each access to the map happens
 * under a lock on the map itself, because Exited can fire on another thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using Melmedex.Core.Commands;
using Melmedex.Utilities;
using Melmedex.CFX.Foundation.Utils;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Core.Locale;
using System.IO;

namespace Melmedex.CFX.CFXCore.Utils
{
    internal class CommandEditorManager
    {
        /// <summary>
        /// Carries the two arguments of EditSandboxRunInProgress through InvokeOperationOnSandbox,
        /// whose delegate receives only the sandbox directory and one object.
        /// </summary>
        private class EditRunInProgressTag
        {
            internal string RunDirectoryRelativePath { get; set; }
            internal bool PerformBackup { get; set; }
        }

        /// <summary>
        /// Maps each full target path to its editor process, and also serves as the lock object for
        /// every read and write of itself.
        /// </summary>
        private Dictionary<string, Process> _commandEditorMap = new Dictionary<string, Process>();

        internal List<string> ActiveEditors
        {
            get
            {
                // Returns a snapshot copy, taken under the lock.
                lock (_commandEditorMap)
                {
                    return _commandEditorMap.Keys.ToList();
                }
            }
        }

        /// <summary>
        /// Kills each tracked editor together with its child processes, then clears the map inside
        /// the same lock so no entry is left pointing at a killed process.
        /// </summary>
        internal void ShutdownAll()
        {
            lock (_commandEditorMap)
            {
                foreach (Process commandEditorProcess in _commandEditorMap.Values)
                {
                    ProcessHelper.KillProcessTreeById(commandEditorProcess.Id, false);
                }
                _commandEditorMap.Clear();
            }
        }

        internal void EditDefFileInCommandEditor(string fileName)
        {
            // The full path is the map key, so "run.def" and its absolute spelling resolve to the
            // same entry and a second call opens nothing.
            string fullPath = Path.GetFullPath(fileName);
            if (!IsBeingEdited(fullPath))
            {
                CUEAppArgList args = new CUEAppArgList();
                args.addArg("-def", "\"" + fullPath + "\"");
                args.addArg("-edit");

                // LaunchCommandEditor uses only the directory part of this path, so the editor
                // starts in the folder that holds the definition file.
                Process proc = LaunchCommandEditor("cfx5cmds", fullPath, args);
                AddActiveEditor(fullPath, proc);
            }
        }

        internal void EditRunInProgress(bool performBackup, string runDirectory)
        {
            string fullRunDirectory = Path.GetFullPath(runDirectory);
            if (!IsBeingEdited(fullRunDirectory))
            {
                CUEAppArgList args = new CUEAppArgList();
                args.addArg("\"" + fullRunDirectory + "\"");
                args.addArg("-edit-cmds");
                if (!performBackup)
                {
                    args.addArg("-no-backup");
                }
                // Picks a fresh temporary folder as the working directory, drawing random names
                // until one matches neither an existing file nor an existing directory.
                string workingDirectory;
                do
                {
                    workingDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                }
                while (File.Exists(workingDirectory) || Directory.Exists(workingDirectory));
                Directory.CreateDirectory(workingDirectory);
                // GetDirectoryName inside LaunchCommandEditor strips the appended "cfx5control"
                // segment again, leaving the new temporary folder as the working directory.
                Process proc = LaunchCommandEditor("cfx5control", Path.Combine(workingDirectory, "cfx5control"), args);
                AddActiveEditor(fullRunDirectory, proc);
            }
        }

        internal void EditSandboxRunInProgress(IFullContext context, SolverTask solverTask,
                                               bool performBackup, string runDirectoryRelativePath)
        {
            EditRunInProgressTag tag = new EditRunInProgressTag();
            tag.RunDirectoryRelativePath = runDirectoryRelativePath;
            tag.PerformBackup = performBackup;
            // The container read lock stays held for the whole sandbox operation, including the
            // editor launch in the delegate.
            using (context.ContainerReadLock(solverTask.Container.ContainerReference))
            {
                solverTask.InvokeOperationOnSandbox(EditSandboxRunInProgressDelegate,
                                                    tag, true);
            }
        }

        /// <summary>
        /// Callback for InvokeOperationOnSandbox; it resolves the relative run directory against
        /// the sandbox directory and passes the result to EditRunInProgress.
        /// </summary>
        private void EditSandboxRunInProgressDelegate(string sandboxDirectory, object tag)
        {
            EditRunInProgressTag editRunInProgressTag = (EditRunInProgressTag)tag;
            EditRunInProgress(editRunInProgressTag.PerformBackup, Path.Combine(sandboxDirectory, editRunInProgressTag.RunDirectoryRelativePath));
        }

        protected void AddActiveEditor(string editorTarget, Process proc)
        {
            if (!IsBeingEdited(editorTarget))
            {
                lock (_commandEditorMap)
                {
                    // The key is checked again inside the lock because the earlier check released
                    // it, and Add throws on a duplicate key. A null process, from an editor that
                    // exited at once, is rejected here.
                    if (!_commandEditorMap.ContainsKey(editorTarget) && IsValidProcessToAdd(proc))
                    {
                        _commandEditorMap.Add(editorTarget, proc);
                    }
                }
            }
        }

        /// <summary>
        /// A virtual method to allow the addition of logic to ensure that the process object can actually be added.
        /// </summary>
        /// <param name="proc">Proc.</param>
        protected virtual bool IsValidProcessToAdd(Process proc)
        {
            return (proc != null) && (!proc.HasExited);
        }

        internal bool IsBeingEdited(string editorTarget)
        {
            bool beingEdited;
            lock (_commandEditorMap)
            {
                beingEdited = _commandEditorMap.ContainsKey(editorTarget);
            }
            return beingEdited;

        }

        protected Process LaunchCommandEditor(string commandName, string workingDirectory, CUEAppArgList args)
        {
            CUEAppRunner cmdEditorRunner = new CUEAppRunner();
            cmdEditorRunner.RedirectSTDERR = true;
            cmdEditorRunner.RedirectSTDOUT = true;
            cmdEditorRunner.Start(args, new CFXAppInfo(Path.GetDirectoryName(workingDirectory), commandName));
            // The Exited handler is attached before EnableRaisingEvents, so no exit event can be
            // raised without it.
            cmdEditorRunner.Process.Exited += DefFileEditorExited;

            cmdEditorRunner.Process.EnableRaisingEvents = true;
            // Allowing for short circuiting of the command
            if (cmdEditorRunner.Process.HasExited)
            {
                // An editor that has already ended with status 0 is not reported; a non-zero
                // status is shown with its standard error text. Either way null is returned, so
                // nothing is tracked.
                if (cmdEditorRunner.Process.ExitCode != 0)
                {
                    ReportDefFileEditorError(cmdEditorRunner.Process);
                }
                return null;
            }
            return cmdEditorRunner.Process;
        }

        private void ReportDefFileEditorError(Process process)
        {
            string errorMessage = Message.Format("The CFX Solver File Editor exited with exit status {0}.", process.ExitCode);
            string error = process.StandardError.ReadToEnd();
            if (!string.IsNullOrEmpty(error))
            {
                errorMessage += Message.Format("The following information was provided:\n{0}", error);
            }

            ErrorMessage.showMessage(Melmedex.Core.Messaging.MessageType.Error, "EditDefFileInCommandEditor", errorMessage, "");
        }

        private void DefFileEditorExited(object sender, EventArgs args)
        {
            lock (_commandEditorMap)
            {
                foreach (KeyValuePair<string, Process> pathCmdEdProcPair in _commandEditorMap)
                {
                    // The entry is found by its process object rather than by key, since the
                    // handler receives only the sender.
                    if (pathCmdEdProcPair.Value == sender)
                    {
                        _commandEditorMap.Remove(pathCmdEdProcPair.Key);
                        // Leaving the loop right after Remove is required, because continuing to
                        // enumerate a modified Dictionary throws.
                        break;
                    }
                }
            }
        }
    }
}
