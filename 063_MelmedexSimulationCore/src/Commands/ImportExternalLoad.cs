using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core;
using Melmedex.Core.Locale;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.DataModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Simulation.Core.DataModel;

namespace Melmedex.Simulation.Core.Commands
{
    /// <description>
    /// This command imports an external load
    /// This should be called before BuildLoadCase to register the file and build the external load behavior properly
    /// </description>
    [Command ( "ImportExternalLoad", Namespace="Mechanical", 
			Exposure= (Melmedex.Core.DataSpecs.ExposureLevel)3)]
    public class ImportExternalLoad : CommandHelper
    {
       /// <description>
       /// The current Setup Container
       /// </description>
       [Parameter]
       public DataContainerReference Setup;

       /// <description>
       /// Path to the file to import
       /// </description>
       [Parameter]
       public string FilePath;

       [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
       public System.Boolean _IsArgListProcessed_;

       [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
       private System.Collections.Generic.List< System.String > _argumentsList_;

		public override void ExecuteCommand(IFullContext context)
		{
		    DataSourceHelper helper = new DataSourceHelper(context);
            // The entity type to look up is derived from the Setup container itself, so the same
            // command serves any setup whose container the helper can classify.
            DataReference setupRef = helper.GetEntity(Setup, helper.GetSimulationSetupEntityType(Setup)); 

            if (setupRef == null)
            {
                // When the setup entity does not exist yet, the container's data objects are
                // created first and the lookup is repeated. Without this step, a fresh setup would
                // never receive its first external load.
                CreateSetupContainer.CreateDataObjects(context, Setup);
                 setupRef = helper.GetEntity(Setup, helper.GetSimulationSetupEntityType(Setup)); 
                 AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Error, "setupRef == null in ImportExternalLoad");
            }

            // Everything below depends on a setup entity. If it still cannot be found after
            // creation, the command returns without registering the file and without rebuilding
            // any branches.
            if (setupRef != null)
            {
            //grab a list of all of the external load files
            List<ExternalLoadData> listExternalLoads = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty< List <ExternalLoadData>>(context, setupRef, "ListExternalLoads"); 

            // If the setup has no ListExternalLoads property value, nothing is registered or
            // added. The analysis branches below are still rebuilt.
            if (listExternalLoads != null)
            {
            //Check if this entry is already in the list.  If so, skip it so we don't import the same file twice.
                bool entryFound = false;
                // This is a linear scan, so the cost grows with the number of loads already
                // imported. The loop stops at the first match.
                foreach( ExternalLoadData entry in listExternalLoads)  
                {
                    // String == is an ordinal, case-sensitive comparison. Paths that differ only
                    // in letter case, slash direction or relative form are treated as different
                    // files, and each one is registered separately.
                    if (  entry.FilePath == FilePath)  
                    {
                        //Entry already in our list
                        entryFound = true;
                        break;
                    }
                }


                //Okay it wasn't found, so let's add it
                if (!entryFound)
                {
                    // The external load file reference is fetched before registration and passed
                    // as the last argument to RegisterFileCommand. The new entry is then appended
                    // to the list with -1 as its third value. Each path therefore goes into the
                    // file store once, and later calls with the same path skip both steps.
                    DataReference fileRef = Addin.GetExternalLoadFileRef(context); ;

                    //register the file in the File Management system
                    DataReference newRef = RegisterFileCommand.InvokeAndWait(context, FilePath, null, fileRef);

                    //add it to the list of external loads
                    listExternalLoads.Add(new ExternalLoadData(FilePath, newRef, -1));
                } //if !entryFound
            } 

            //build all of the analysis systems.  The Simulation State needs updating to reflect the new
            //file, versus the old file, and AddSimulationBranches will pick out just what has changed
            AddSimulationBranchesInvoker.InvokeAndWait(context, Setup);
            }

        }

		/// <summary>
		/// This runs before ExecuteCommand. It rejects any container that is not a simulation
		/// setup, so ExecuteCommand never creates setup data objects in some other kind of
		/// container.
		/// </summary>
		public override void ValidateArguments(IFullContext context)
		{
			// This method validates command arguments.
            string setupContainerType = context.Project.GetContainerType(Setup);
            // The comparison must match this type name exactly, including namespace and case.
            // Renaming the setup container type requires changing this constant too.
            const string SimulationSetupContainerType = "Melmedex.Simulation.Core.Addin:SimulationSetup";
            // If GetContainerType returns null, this call throws NullReferenceException instead of
            // the InvalidOperationException below.
            if (!setupContainerType.Equals(SimulationSetupContainerType))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }

		}
    
        /// <summary>
        /// Asynchronously runs ImportExternalLoad
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Setup, System.String FilePath)
        {
            // The InvokeAsync and InvokeAndWait overloads below all follow the same pattern. Each
            // builds a fresh command, sets both parameters through the setters so they are
            // recorded as specified arguments, and then hands the command to a context.
            global::Melmedex.Simulation.Core.Commands.ImportExternalLoad _command_ = new global::Melmedex.Simulation.Core.Commands.ImportExternalLoad();
            _command_.SetSetup(Setup);
            _command_.SetFilePath(FilePath);
            return context.InvokeAsync(_command_);
        }

        /// <summary>
        /// Asynchronously runs ImportExternalLoad and waits for it to finish
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Setup, System.String FilePath)
        {
            global::Melmedex.Simulation.Core.Commands.ImportExternalLoad _command_ = new global::Melmedex.Simulation.Core.Commands.ImportExternalLoad();
            _command_.SetSetup(Setup);
            _command_.SetFilePath(FilePath);
            global::Melmedex.Core.Commands.InvokeConfiguration _invokeConfiguration_ = new global::Melmedex.Core.Commands.InvokeConfiguration();
            // The flag is set before the command is queued, so the framework knows a caller will
            // block on the result.
            _invokeConfiguration_.WillBeWaitedFor = true;
            // Wait blocks the calling thread until ExecuteCommand, including the branch rebuild,
            // has finished.
            context.InvokeAsync(_invokeConfiguration_, _command_).Wait();
        }

        /// <summary>
        /// Asynchronously runs ImportExternalLoad
        /// </summary>
        /// <param name="progressMonitor">A progress monitor to report progress and status messages during execution</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Setup, System.String FilePath)
        {
            global::Melmedex.Simulation.Core.Commands.ImportExternalLoad _command_ = new global::Melmedex.Simulation.Core.Commands.ImportExternalLoad();
            _command_.SetSetup(Setup);
            _command_.SetFilePath(FilePath);
            return context.InvokeAsync(progressMonitor, _command_);
        }

        /// <summary>
        /// Asynchronously runs ImportExternalLoad and waits for it to finish
        /// </summary>
        /// <param name="progressMonitor">A progress monitor to report progress and status messages during execution</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Setup, System.String FilePath)
        {
            global::Melmedex.Simulation.Core.Commands.ImportExternalLoad _command_ = new global::Melmedex.Simulation.Core.Commands.ImportExternalLoad();
            _command_.SetSetup(Setup);
            _command_.SetFilePath(FilePath);
            global::Melmedex.Core.Commands.InvokeConfiguration _invokeConfiguration_ = new global::Melmedex.Core.Commands.InvokeConfiguration();
            _invokeConfiguration_.WillBeWaitedFor = true;
            _invokeConfiguration_.ProgressMonitor = progressMonitor;
            context.InvokeAsync(_invokeConfiguration_, _command_).Wait();
        }

        /// <summary>
        /// Asynchronously runs ImportExternalLoad
        /// </summary>
        /// <param name="invokeConfiguration">Encapsulates command invocation options</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Setup, System.String FilePath)
        {
            global::Melmedex.Simulation.Core.Commands.ImportExternalLoad _command_ = new global::Melmedex.Simulation.Core.Commands.ImportExternalLoad();
            _command_.SetSetup(Setup);
            _command_.SetFilePath(FilePath);
            return context.InvokeAsync(invokeConfiguration, _command_);
        }

        /// <summary>
        /// Asynchronously runs ImportExternalLoad and waits for it to finish
        /// </summary>
        /// <param name="invokeConfiguration">Encapsulates command invocation options</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Setup, System.String FilePath)
        {
            global::Melmedex.Simulation.Core.Commands.ImportExternalLoad _command_ = new global::Melmedex.Simulation.Core.Commands.ImportExternalLoad();
            _command_.SetSetup(Setup);
            _command_.SetFilePath(FilePath);
            // The configuration is cloned before the wait flag is set. The caller's instance stays
            // unchanged and can be reused for calls that are not waited on.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, _command_).Wait();
        }

        /// <summary>
        /// Asynchronously run ImportExternalLoad in the current command context.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Setup, System.String FilePath)
        {
            global::Melmedex.Simulation.Core.Commands.ImportExternalLoad _command_ = new global::Melmedex.Simulation.Core.Commands.ImportExternalLoad();
            _command_.SetSetup(Setup);
            _command_.SetFilePath(FilePath);
            // These overloads take no context argument. They use the ambient command context, so
            // they are only usable while a command context is current.
            return global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(_command_);
        }

        /// <summary>
        /// Asynchronously run ImportExternalLoad in the current command context and wait for it to finish.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public static void InvokeAndWait(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Setup, System.String FilePath)
        {
            global::Melmedex.Simulation.Core.Commands.ImportExternalLoad _command_ = new global::Melmedex.Simulation.Core.Commands.ImportExternalLoad();
            _command_.SetSetup(Setup);
            _command_.SetFilePath(FilePath);
            global::Melmedex.Core.Commands.InvokeConfiguration _invokeConfiguration_ = new global::Melmedex.Core.Commands.InvokeConfiguration();
            _invokeConfiguration_.WillBeWaitedFor = true;
            global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(_invokeConfiguration_, _command_).Wait();
        }

        /// <summary>
        /// Asynchronously run ImportExternalLoad in the current command context.
        /// </summary>
        /// <param name="invokeConfiguration">Encapsulates command invocation options</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Setup, System.String FilePath)
        {
            global::Melmedex.Simulation.Core.Commands.ImportExternalLoad _command_ = new global::Melmedex.Simulation.Core.Commands.ImportExternalLoad();
            _command_.SetSetup(Setup);
            _command_.SetFilePath(FilePath);
            return global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _command_);
        }

        /// <summary>
        /// Asynchronously run ImportExternalLoad in the current command context and wait for it to finish.
        /// </summary>
        /// <param name="invokeConfiguration">Encapsulates command invocation options</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Setup, System.String FilePath)
        {
            global::Melmedex.Simulation.Core.Commands.ImportExternalLoad _command_ = new global::Melmedex.Simulation.Core.Commands.ImportExternalLoad();
            _command_.SetSetup(Setup);
            _command_.SetFilePath(FilePath);
            // This has the same cloning reason as the overload above. The caller's configuration
            // object is never modified.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _command_).Wait();
        }

        /// <summary>
        /// Create new instance of ImportExternalLoad
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public static global::Melmedex.Simulation.Core.Commands.ImportExternalLoad Create()
        {
            // A command created this way has no specified arguments until the setters are called.
            // Setup and FilePath stay null until then.
            return new global::Melmedex.Simulation.Core.Commands.ImportExternalLoad();
        }

        /// <summary>
        /// Create new instance of ImportExternalLoad
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public static global::Melmedex.Simulation.Core.Commands.ImportExternalLoad Create(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Setup, System.String FilePath)
        {
            global::Melmedex.Simulation.Core.Commands.ImportExternalLoad _command_ = new global::Melmedex.Simulation.Core.Commands.ImportExternalLoad();
            _command_.SetSetup(Setup);
            _command_.SetFilePath(FilePath);
            return _command_;
        }

        /// <summary>
        /// Each setter records its parameter name in the specified-argument list and returns this,
        /// so calls can be chained. Calling a setter twice adds the name twice.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public global::Melmedex.Simulation.Core.Commands.ImportExternalLoad SetSetup(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Setup)
        {
            this.Setup = new_Setup;
            _arguments_.Add("Setup");
            return this;
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public global::Melmedex.Simulation.Core.Commands.ImportExternalLoad SetFilePath(System.String new_FilePath)
        {
            this.FilePath = new_FilePath;
            _arguments_.Add("FilePath");
            return this;
        }

        /// <summary>
        /// Asynchronously run ImportExternalLoad in the current command context and wait for it to finish.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            // This invokes the instance as already configured. Only parameters set through the
            // setters appear in _SpecifiedArguments_.
            context.InvokeAsync(this).Wait();
        }

        /// <summary>
        /// Asynchronously run ImportExternalLoad in the current command context.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <summary>
        /// Asynchronously run ImportExternalLoad in the current command context and wait for it to finish.
        /// </summary>
        /// <param name="progressMonitor">A progress monitor to report progress and status messages during execution</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>
        /// Asynchronously run ImportExternalLoad in the current command context.
        /// </summary>
        /// <param name="progressMonitor">A progress monitor to report progress and status messages during execution</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        /// <summary>
        /// This exposes the recorded argument names to the command framework.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public System.Collections.Generic.IEnumerable<System.String> _SpecifiedArguments_
        {
            get
            {
                // The getter returns null until a setter or the _arguments_ accessor has created
                // the list.
                return _argumentsList_;
            }
            set
            {
                // The incoming sequence is copied into a new list, so later changes to the
                // caller's sequence do not affect this command. A null value throws
                // ArgumentNullException.
                _argumentsList_ = new global::System.Collections.Generic.List<System.String>(value);
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        public static System.String _GetDocumentation_(System.String paramName)
        {
            // No parameter of this command has documentation text, so every name returns null.
            switch(paramName)
            {
                default: return null;
            }
        }

        /// <summary>
        /// The list is created lazily on first use. Setters can therefore add names without a prior
        /// null check.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "18.2.3.std.73731e7")]
        private System.Collections.Generic.List< System.String > _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new global::System.Collections.Generic.List<System.String>();
                }
                return _argumentsList_;
            }
        }
    }

}
