/*
 * Deletes the solver-run data objects of a solution container. It spares the run that the
 * container's solution source marks as current and the run it marks as failed. It can also spare
 * runs whose results file is listed by the current run's results index. Execute finds the solution
 * source and copies the run list and the two protected runs under one read lock. It reads file
 * locations under read locks on the containers that own them, and takes a write lock only around
 * each deletion. The invoke helpers build a command through Set methods that record each parameter
 * name, then hand it to a command context; the InvokeAndWait forms block on the result.
 */
#pragma warning disable 0108
using System;
using System.Collections.Generic;
using Melmedex.CFX.CFXCore.Data;
using Melmedex.CFX.Foundation;
using Melmedex.CFX.CFXCore.Commands;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.Utilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.UI.Toolkit;

namespace Melmedex.CFX.CFXCore.Commands
{
    /// <summary>
    ///  Every time the solver is run for a Solution container, a new set
    ///  of solution files are generated and the old ones are kept around.
    ///  This command is used to clear all solution data files from past solver
    ///  runs except for the last one.
    ///  </summary>
    [global::Melmedex.Core.Commands.CommandAttribute("ClearOldSolutionData", Namespace = "CFX", Exposure = global::Melmedex.Core.DataSpecs.ExposureLevel.PublicPreview)]
    [global::Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournalingAttribute("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer", "ClearOldSolutionData")]
    internal class ClearOldSolutionDataCommand : global::Melmedex.Core.Commands.ICommand {

        /// <summary>
        /// Expects the Solution and KeepReferenced fields to be set already. Nothing is removed
        /// unless the container holds a CFXSolutionSource. When it does, each run that is neither
        /// current nor failed is removed only when its UnregisterFiles call returns true, so a run
        /// whose files cannot be unregistered stays in the container.
        /// </summary>
        public void Execute(global::Melmedex.Core.Commands.IFullContext context) {
            // The container is looked up from the Solution parameter under the foundation
            // container key. The cast yields null for any other container type.
            DataObjectContainer dataObjectContainer = context.Project.GetContainerObject(Solution, FoundationAddin.ContainerKey) as DataObjectContainer;

            CFXSolutionSource refSolutionSource = null;
            // Objects listed under the properties type name are tested for CFXSolutionSource. Only
            // the first match is used as the source of the current-run and failed-run references.
            foreach(DataObject obj in dataObjectContainer.GetDataObjectsByType("CFXSolutionProperties"))
            {
                CFXSolutionSource solution = obj as CFXSolutionSource;
                if(solution != null)
                {
                    refSolutionSource = solution;
                    break;
                }
            }
            // Without a solution source there is no record of which run is current, so the command
            // returns and nothing is deleted.
            if (refSolutionSource == null)
                return;

            CFXSolverRun refSolverRun = null;
            CFXSolverRun refFailed = null;
            List<CFXSolverRun> solverRuns;
            DataReference refCurrentResultsDir = null;
            string path = "";
            // The run list and both reference lookups are taken under one read lock on the
            // Solution container, so they describe the same state. The list is copied into a new
            // List, so deleting objects later does not alter the sequence being iterated.
            using (((IReadLockContainer)context).ContainerReadLock(Solution))
            {
                solverRuns = new List<CFXSolverRun>(dataObjectContainer.GetDataObjectsByType<CFXSolverRun>());

                if (refSolutionSource.CurrentResultsRef != null)
                    refSolverRun = dataObjectContainer.GetDataObject(refSolutionSource.CurrentResultsRef) as CFXSolverRun;
                if (refSolutionSource.FailedRun != null)
                    refFailed = dataObjectContainer.GetDataObject(refSolutionSource.FailedRun) as CFXSolverRun;
                // Only the current run supplies a results file. The failed run is spared, but its
                // files are never consulted.
                if (refSolverRun != null)
                    refCurrentResultsDir = refSolverRun.ResultsFile;
            }
            // The results file can belong to another container, so its location is read under a
            // read lock on that container. If there is no current run or it has no results file,
            // path stays empty.
            if(refCurrentResultsDir != null)
            {
                using(((IReadLockContainer)context).ContainerReadLock(refCurrentResultsDir.Container))
                {
                    path = (String)context.Project.GetProperty(refCurrentResultsDir, "Location");
                }
            }

            // Runs are processed when a current run exists or there are at least two runs.
            // Example: a single run with no current reference skips everything. A single run that
            // is current enters the loop but is skipped there, so nothing is deleted either.
            if(refSolverRun != null || solverRuns.Count > 1)
            {
                // Holds the full paths named by the current run's results index; only the keys
                // matter and the bool values are never read. ContainsKey guards the Add, since Add
                // throws on a repeated key.
                Dictionary<string, bool> existPaths = new Dictionary<string, bool>();
                if (KeepReferenced)
                {
                    Utils.ResultsResInfoProvider provider = new Utils.ResultsResInfoProvider(path);
                    Utils.ResInfoParser parser = new Utils.ResInfoParser(provider);
                    for (int i = 0; i < parser.FileCount; i++)
                    {
                        // Each path is normalized with GetFullPath so it compares equal to the run
                        // locations, which are normalized the same way further down.
                        string f = System.IO.Path.GetFullPath(parser.GetFilepath(i));
                        if (!existPaths.ContainsKey(f))
                            existPaths.Add(f, true);
                    }
                }

                foreach (CFXSolverRun sourceRun in solverRuns)
                {
                    // This is a reference comparison: the current and failed runs are never
                    // removed, whatever KeepReferenced is set to.
                    if (sourceRun == refSolverRun || sourceRun == refFailed)
                        continue;

                    bool filesInUse = false;
                    // When keeping referenced data, a run is spared if the normalized location of
                    // its own results file appears in the set built from the current run's index.
                    // Example: if the index lists a file at the same full path as an older run's
                    // results file, that older run is kept.
                    if (KeepReferenced)
                    {
                        DataReference dataRef = null;
                        // The run's ResultsFile is read under the Solution read lock. Its location
                        // is then read under a lock on the container that owns the reference.
                        using (((IReadLockContainer)context).ContainerReadLock(Solution))
                        {
                            dataRef = sourceRun.ResultsFile;
                        }
                        // A run with no results file is never counted as in use, so it is removed
                        // whenever unregistering succeeds.
                        if (dataRef != null)
                        {
                            string p;
                            using (((IReadLockContainer)context).ContainerReadLock(dataRef.Container))
                            {
                                p = (String)context.Project.GetProperty(dataRef, "Location");
                            }
                            p = System.IO.Path.GetFullPath(p);
                            filesInUse = existPaths.ContainsKey(p);
                        }
                    }
                    // The order of the && matters: a run found in use never reaches
                    // UnregisterFiles, so its files stay registered. Only when unregistering
                    // returns true is the object shut down and then deleted.
                    if (!filesInUse && sourceRun.UnregisterFiles(context))
                    {
                        sourceRun.ShutdownSourceDataObject();
                        // The write lock is held only around each single DeleteDataObject call,
                        // not across the whole loop.
                        using (((IWriteLockContainer)context).ContainerWriteLock(Solution))
                        {
                            dataObjectContainer.DeleteDataObject(sourceRun);
                        }
                    }
                }
            }
        }

        /// <summary>
        ///  Data Container for a CFX Solution component.
        /// </summary>
        [global::Melmedex.Core.Commands.ParameterAttribute]
        public global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Solution;

        /// <summary>
        ///  If false, all old solution data will be removed.  Otherwise, only
        ///  data not referenced in the latest solution will be removed.
        ///  </summary>
        [global::Melmedex.Core.Commands.ParameterAttribute]
        public bool KeepReferenced;

        /// <summary>
        /// Builds a command with both parameters set and queues it on the given context. Returns
        /// the async result without waiting for it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Solution, bool KeepReferenced)
        {
            var command = new global::Melmedex.CFX.CFXCore.Commands.ClearOldSolutionDataCommand();
            command.SetSolution(Solution);
            command.SetKeepReferenced(KeepReferenced);
            return context.InvokeAsync(command);
        }

        /// <summary>
        /// Sets WillBeWaitedFor on a fresh configuration, then blocks on Wait until the command
        /// finishes.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Solution, bool KeepReferenced)
        {
            var command = new global::Melmedex.CFX.CFXCore.Commands.ClearOldSolutionDataCommand();
            command.SetSolution(Solution);
            command.SetKeepReferenced(KeepReferenced);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Passes the progress monitor to the context along with the command.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Solution, bool KeepReferenced)
        {
            var command = new global::Melmedex.CFX.CFXCore.Commands.ClearOldSolutionDataCommand();
            command.SetSolution(Solution);
            command.SetKeepReferenced(KeepReferenced);
            return context.InvokeAsync(progressMonitor, command);
        }

        /// <summary>
        /// Puts the progress monitor into a fresh configuration with WillBeWaitedFor set, then
        /// blocks until the command finishes.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Solution, bool KeepReferenced)
        {
            var command = new global::Melmedex.CFX.CFXCore.Commands.ClearOldSolutionDataCommand();
            command.SetSolution(Solution);
            command.SetKeepReferenced(KeepReferenced);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;

            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Uses the caller's configuration exactly as given, without waiting.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Solution, bool KeepReferenced)
        {
            var command = new global::Melmedex.CFX.CFXCore.Commands.ClearOldSolutionDataCommand();
            command.SetSolution(Solution);
            command.SetKeepReferenced(KeepReferenced);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Solution, bool KeepReferenced)
        {
            var command = new global::Melmedex.CFX.CFXCore.Commands.ClearOldSolutionDataCommand();
            command.SetSolution(Solution);
            command.SetKeepReferenced(KeepReferenced);
            // WillBeWaitedFor is set on the object that Clone returns rather than on the argument
            // itself.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Overloads without a context argument run on the context from
        /// CurrentContext.AsCommandContext.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Solution, bool KeepReferenced)
        {
            var command = new global::Melmedex.CFX.CFXCore.Commands.ClearOldSolutionDataCommand();
            command.SetSolution(Solution);
            command.SetKeepReferenced(KeepReferenced);
            return global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Solution, bool KeepReferenced)
        {
            var command = new global::Melmedex.CFX.CFXCore.Commands.ClearOldSolutionDataCommand();
            command.SetSolution(Solution);
            command.SetKeepReferenced(KeepReferenced);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;

            global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Solution, bool KeepReferenced)
        {
            var command = new global::Melmedex.CFX.CFXCore.Commands.ClearOldSolutionDataCommand();
            command.SetSolution(Solution);
            command.SetKeepReferenced(KeepReferenced);
            return global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Solution, bool KeepReferenced)
        {
            var command = new global::Melmedex.CFX.CFXCore.Commands.ClearOldSolutionDataCommand();
            command.SetSolution(Solution);
            command.SetKeepReferenced(KeepReferenced);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Returns a command with no parameter names recorded and both fields at their default
        /// values.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.CFX.CFXCore.Commands.ClearOldSolutionDataCommand Create()
        {
            return new global::Melmedex.CFX.CFXCore.Commands.ClearOldSolutionDataCommand();
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.CFX.CFXCore.Commands.ClearOldSolutionDataCommand Create(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Solution, bool KeepReferenced)
        {
            var command = new global::Melmedex.CFX.CFXCore.Commands.ClearOldSolutionDataCommand();
            command.SetSolution(Solution);
            command.SetKeepReferenced(KeepReferenced);
            return command;
        }

        /// <summary>
        /// Assigns the field, appends the parameter name to the argument list and returns this, so
        /// calls can be chained.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ClearOldSolutionDataCommand SetSolution(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Solution)
        {
            Solution = new_Solution;
            _arguments_.Add("Solution");
            return this;
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ClearOldSolutionDataCommand SetKeepReferenced(bool new_KeepReferenced)
        {
            KeepReferenced = new_KeepReferenced;
            _arguments_.Add("KeepReferenced");
            return this;
        }

        /// <summary>
        /// The instance forms invoke this command with whatever parameters are already set. This
        /// one blocks without a WillBeWaitedFor configuration.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }


        /// <summary>
        /// Exposes the recorded parameter names. The getter reads the backing field directly, so it
        /// returns null until a Set method or this setter has run. The setter replaces the list
        /// with a new List built from the given sequence.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set {
                _argumentsList_ = new List<string>(value);
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_ = null;


        /// <summary>
        /// Creates the backing list on first use, so the Set methods always have a list to append
        /// to.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }
        
        /// <summary>
        /// Returns the command summary for an empty name, the parameter text for Solution or
        /// KeepReferenced, and null for any other name. A null name throws when Length is read.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return
@"<summary>
 Every time the solver is run for a Solution container, a new set
 of solution files are generated and the old ones are kept around.
 This command is used to clear all solution data files from past solver
 runs except for the last one.
 </summary>";
            }
            
            if (paramName == "Solution")
            {
                return "Data Container for a CFX Solution component.";
            }

            if (paramName == "KeepReferenced")
            {
                return
@"If false, all old solution data will be removed.  Otherwise, only
 data not referenced in the latest solution will be removed.";
            }

            return null;
        }
    }
}
