/*
 * Answers a query with fixed values: it reports the add-in directory name "SC" and a one-item list
 * holding FilesHandler.ScratchSCLFileName as the monitor files. Callers fill the public parameter
 * fields directly or through chained Set methods, each of which also records the parameter name in
 * an argument list. The query is then handed to an IQueryContext, and Execute is the method that
 * fills the outputs. Blocking wrappers wait on the returned task and then read MonitorFiles, while
 * asynchronous ones return the Output holder at once. Static wrappers build a fresh instance and a
 * fresh result holder on every call, taking the context either from the caller or from
 * CurrentContext.AsQueryContext.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;
using Melmedex.MultiphysicsCoupling.Core;
using Melmedex.MultiphysicsCoupling.Core.Core;


namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
    #region GetRemoteSolutionMonitorFiles

    /// <summary>
    /// Marks the class as a publicly exposed query. Its public fields marked Parameter are its
    /// inputs and outputs, and MonitorFiles is flagged as the return value that the invoke wrappers
    /// hand back.
    /// </summary>
    [Query(Exposure = ExposureLevel.Public)]
    /// <summary>
    /// GetRemoteSolutionMonitorFiles
    /// </summary>
    public class GetRemoteSolutionMonitorFiles : IQuery
    {
        /// <summary>
        /// SC Solution container
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// SC Addin directory name
        /// </summary>
        [Parameter]
        public Output<string> AddinDirectoryName;

        /// <summary>
        /// Monitor files
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<List<string>> MonitorFiles;


        #region Generated Properties
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        /// <summary>
        /// Exposes the names recorded by the Set methods, in call order and with repeats kept. The
        /// getter returns the live backing list, which stays null until a Set method first touches
        /// it. The setter copies the given sequence into a new List, so a null value throws
        /// ArgumentNullException.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        #endregion
        #region Generated Methods
        /// <summary>
        /// Returns documentation text for a parameter name: an empty name yields the class summary,
        /// the three known names yield their summaries, and any other name yields null. The name
        /// must not be null, because Length is read before any comparison. Matching is exact and
        /// case-sensitive, so "container" returns null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n GetRemoteSolutionMonitorFiles\r\n </summary>";
            }
            if (paramName == "Container")
            {
                return "SC Solution container";
            }
            if (paramName == "AddinDirectoryName")
            {
                return "SC Addin directory name";
            }
            if (paramName == "MonitorFiles")
            {
                return "Monitor files";
            }

            return null;
        }
        #endregion


        /// <summary>
        /// Fills both outputs with fixed values: AddinDirectoryName becomes "SC", and MonitorFiles
        /// becomes a list whose single entry is FilesHandler.ScratchSCLFileName. Both output fields
        /// must be non-null before this runs, since Set is called on each of them directly.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            AddinDirectoryName.Set("SC");

            // A new list is built on each run, so a list returned by an earlier run is a different
            // object from the one stored now.
            List<string> monitorFiles = new List<string>() { FilesHandler.ScratchSCLFileName };

            MonitorFiles.Set(monitorFiles);
        }


        #region Generated Argument List Manipulation
        /// <summary>
        /// Creates the backing list on first use so that the Set methods can append to it without
        /// their own null check.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_ { get { if (_argumentsList_ == null) { _argumentsList_ = new List<string>(); } return _argumentsList_; } }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
        #endregion


        #region Generated Setters
        /// <summary>
        /// Each Set method stores the value, appends the parameter name to the argument list and
        /// returns this, so calls can be chained. Calling the same setter twice records the name
        /// twice, for example ["Container", "Container"].
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public GetRemoteSolutionMonitorFiles SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public GetRemoteSolutionMonitorFiles SetAddinDirectoryName(Output<string> new_AddinDirectoryName)
        {
            AddinDirectoryName = new_AddinDirectoryName;
            _arguments_.Add("AddinDirectoryName");
            return this;
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public GetRemoteSolutionMonitorFiles SetMonitorFiles(Output<List<string>> new_MonitorFiles)
        {
            MonitorFiles = new_MonitorFiles;
            _arguments_.Add("MonitorFiles");
            return this;
        }
        #endregion

        #region Generated Synchronous Invokes
        /// <summary>
        /// Ensures a result holder exists, blocks until the context's task for this query finishes,
        /// then reads the list from MonitorFiles. An existing MonitorFiles holder is reused, so an
        /// Output supplied by the caller is the one that receives the result.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public List<string> InvokeAndWait(IQueryContext context)
        {
            if (MonitorFiles == null) { SetMonitorFiles(new Output<List<string>>()); }
            // Wait blocks the calling thread, so the read on the next line happens only after the
            // task has completed.
            context.InvokeAsync(this).Wait();
            return MonitorFiles.Get();
        }
        #endregion

        #region Generated Asynchronous Invokes
        /// <summary>
        /// Does the same setup as InvokeAndWait but does not wait. It returns the MonitorFiles
        /// holder straight away, and the caller reads the list from it once the query has run.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<List<string>> InvokeAsync(IQueryContext context)
        {
            if (MonitorFiles == null) { SetMonitorFiles(new Output<List<string>>()); }
            context.InvokeAsync(this);
            return MonitorFiles;
        }
        #endregion

        #region Generated Progress-Monitor Support
        /// <summary>
        /// Passes a progress monitor alongside the query and otherwise behaves like the
        /// context-only InvokeAndWait, including creating a missing result holder.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public List<string> InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (MonitorFiles == null) { SetMonitorFiles(new Output<List<string>>()); }
            context.InvokeAsync(progressMonitor, this).Wait();
            return MonitorFiles.Get();
        }

        /// <summary>
        /// Non-blocking counterpart that also passes the progress monitor and returns the holder
        /// without waiting.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<List<string>> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (MonitorFiles == null) { SetMonitorFiles(new Output<List<string>>()); }
            context.InvokeAsync(progressMonitor, this);
            return MonitorFiles;
        }
        #endregion

        #region Generated Invocation Support
        /// <summary>
        /// Builds a fresh query from the two inputs, attaches a new result holder and starts it
        /// without waiting. Because the holder is always new, no existing Output is involved in the
        /// result.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<List<string>> InvokeAsync(IQueryContext context, DataContainerReference Container, Output<string> AddinDirectoryName)
        {
            var cmd = new GetRemoteSolutionMonitorFiles();
            cmd.SetContainer(Container)
                .SetAddinDirectoryName(AddinDirectoryName)
            ;
            var retVal = new Output<List<string>>();
            cmd.SetMonitorFiles(retVal);
            context.InvokeAsync(cmd);
            return retVal;
        }

        /// <summary>
        /// Blocking form: the configuration it builds sets WillBeWaitedFor to true before invoking,
        /// then the method waits on the task and returns the list from the new holder.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static List<string> InvokeAndWait(IQueryContext context, DataContainerReference Container, Output<string> AddinDirectoryName)
        {
            var cmd = new GetRemoteSolutionMonitorFiles();
            cmd.SetContainer(Container)
                .SetAddinDirectoryName(AddinDirectoryName)
            ;
            var retVal = new Output<List<string>>();
            cmd.SetMonitorFiles(retVal);
            var invokeConfiguration = new InvokeConfiguration() { WillBeWaitedFor = true }; 
            // The list is read from retVal only after Wait returns, so the query has finished
            // before Get is called.
            context.InvokeAsync(invokeConfiguration, cmd).Wait();
            return retVal.Get();
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<List<string>> InvokeAsync(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, Output<string> AddinDirectoryName)
        {
            var cmd = new GetRemoteSolutionMonitorFiles();
            cmd.SetContainer(Container)
                .SetAddinDirectoryName(AddinDirectoryName)
            ;
            var retVal = new Output<List<string>>();
            cmd.SetMonitorFiles(retVal);
            context.InvokeAsync(progressMonitor, cmd);
            return retVal;
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static List<string> InvokeAndWait(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, Output<string> AddinDirectoryName)
        {
            var cmd = new GetRemoteSolutionMonitorFiles();
            cmd.SetContainer(Container)
                .SetAddinDirectoryName(AddinDirectoryName)
            ;
            var retVal = new Output<List<string>>();
            cmd.SetMonitorFiles(retVal);
            // Carries the progress monitor inside the configuration, together with the waited-for
            // flag, rather than as a separate argument.
            var invokeConfiguration = new InvokeConfiguration() { ProgressMonitor = progressMonitor, WillBeWaitedFor = true };
            context.InvokeAsync(invokeConfiguration, cmd).Wait();
            return retVal.Get();
        }

        /// <summary>
        /// Forwards the caller's configuration unchanged, since this form does not wait.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<List<string>> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, Output<string> AddinDirectoryName)
        {
            var cmd = new GetRemoteSolutionMonitorFiles();
            cmd.SetContainer(Container)
                .SetAddinDirectoryName(AddinDirectoryName)
            ;
            var retVal = new Output<List<string>>();
            cmd.SetMonitorFiles(retVal);
            context.InvokeAsync(invokeConfiguration, cmd);
            return retVal;
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static List<string> InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, Output<string> AddinDirectoryName)
        {
            var cmd = new GetRemoteSolutionMonitorFiles();
            cmd.SetContainer(Container)
                .SetAddinDirectoryName(AddinDirectoryName)
            ;
            var retVal = new Output<List<string>>();
            cmd.SetMonitorFiles(retVal);
            // The waited-for flag is set on the object that Clone returns rather than on the
            // caller's argument directly.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true; 
            context.InvokeAsync(invokeConfiguration, cmd).Wait();
            return retVal.Get();
        }

        /// <summary>
        /// Uses the ambient CurrentContext.AsQueryContext instead of a passed-in context and
        /// otherwise matches the context-taking InvokeAsync.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<List<string>> InvokeAsync(DataContainerReference Container, Output<string> AddinDirectoryName)
        {
            var cmd = new GetRemoteSolutionMonitorFiles();
            cmd.SetContainer(Container)
                .SetAddinDirectoryName(AddinDirectoryName)
            ;
            var retVal = new Output<List<string>>();
            cmd.SetMonitorFiles(retVal);
            CurrentContext.AsQueryContext.InvokeAsync(cmd);
            return retVal;
        }

        /// <summary>
        /// Blocking form that uses the ambient context, with WillBeWaitedFor set to true in a newly
        /// built configuration.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static List<string> InvokeAndWait(DataContainerReference Container, Output<string> AddinDirectoryName)
        {
            var cmd = new GetRemoteSolutionMonitorFiles();
            cmd.SetContainer(Container)
                .SetAddinDirectoryName(AddinDirectoryName)
            ;
            var retVal = new Output<List<string>>();
            cmd.SetMonitorFiles(retVal);
            var invokeConfiguration = new InvokeConfiguration() { WillBeWaitedFor = true }; 
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, cmd).Wait();
            return retVal.Get();
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<List<string>> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, Output<string> AddinDirectoryName)
        {
            var cmd = new GetRemoteSolutionMonitorFiles();
            cmd.SetContainer(Container)
                .SetAddinDirectoryName(AddinDirectoryName)
            ;
            var retVal = new Output<List<string>>();
            cmd.SetMonitorFiles(retVal);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, cmd);
            return retVal;
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static List<string> InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, Output<string> AddinDirectoryName)
        {
            var cmd = new GetRemoteSolutionMonitorFiles();
            cmd.SetContainer(Container)
                .SetAddinDirectoryName(AddinDirectoryName)
            ;
            var retVal = new Output<List<string>>();
            cmd.SetMonitorFiles(retVal);
            // As in the context-taking form, WillBeWaitedFor is set on the Clone result before the
            // blocking invoke.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true; 
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, cmd).Wait();
            return retVal.Get();
        }
        #endregion

        #region Generated Create

        /// <summary>
        /// Returns an empty query with no parameters recorded and MonitorFiles left null. The
        /// instance invoke methods supply a result holder when none is set.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetRemoteSolutionMonitorFiles Create()
        {
           return new GetRemoteSolutionMonitorFiles();
        }

        /// <summary>
        /// Prepares a query with both inputs and a fresh result holder but does not run it. After
        /// this call the argument list holds Container, AddinDirectoryName and MonitorFiles, in
        /// that order.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetRemoteSolutionMonitorFiles Create(DataContainerReference Container, Output<string> AddinDirectoryName)
        {
            var cmd = new GetRemoteSolutionMonitorFiles();
            cmd.SetContainer(Container)
                .SetAddinDirectoryName(AddinDirectoryName)
            ;
            var retVal = new Output<List<string>>();
            cmd.SetMonitorFiles(retVal);
            return cmd;
        }
        #endregion

    }

    #endregion
}
