namespace Melmedex.ICEngine.Commands {
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Utilities;
    using System.Linq;
    
    /// <summary>
    /// <para>Add a lift curve.</para>
    /// </summary>
    [CommandAttribute("AddLiftCurve", Namespace="ICEngine", Exposure=ExposureLevel.Internal)]
    public class AddLiftCurveCommand : ICommand, ICommandBase {
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;
        
        [ParameterAttribute()]
        public string LiftCurvePath;
        
        /// <summary>
        /// Implementation of Execute for AddLiftCurve.
        /// </summary>
        public void Execute(IFullContext context) {
            // Get the ICEngine container
            DataContainerReference icecontainer = context.Project.GetContainersByType(Addin.ContainerName).FirstOrDefault();
            // Return if the file doesn't exist or if the ICEngine container doesn't exist
            if (!System.IO.File.Exists(LiftCurvePath) || icecontainer == null)
                return;

            DataReference icedata;
            using (context.ContainerReadLock(icecontainer))
            {
                icedata = context.Project.GetDataReferencesByType(icecontainer, "ICEData").FirstOrDefault();
            }
            
            if (icedata != null)
            {
                using (context.ContainerWriteLock(icecontainer))
                {
                    context.Project.SetProperty(icedata, "LiftCurvePath", LiftCurvePath);
                }
            }
        }
        
        /// <summary>
        /// <para>Defines how the command is invoked asynchronously on the server.</para>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string LiftCurvePath) {
            AddLiftCurveCommand splatCommand = new AddLiftCurveCommand();
            splatCommand.SetLiftCurvePath(LiftCurvePath);
            return context.InvokeAsync(splatCommand);
        }
        
        /// <summary>
        /// <para>Same as InvokeAsync, but throws an exception if the command failed.</para>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, string LiftCurvePath) {
            AddLiftCurveCommand splatCommand = new AddLiftCurveCommand();
            splatCommand.SetLiftCurvePath(LiftCurvePath);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, splatCommand).Wait();
        }
        
        /// <summary>
        /// <para>Defines how the command is invoked asynchronously on the server with a progress monitor.</para>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, string LiftCurvePath) {
            AddLiftCurveCommand splatCommand = new AddLiftCurveCommand();
            splatCommand.SetLiftCurvePath(LiftCurvePath);
            return context.InvokeAsync(progressMonitor, splatCommand);
        }
        
        /// <summary>
        /// <para>Same as InvokeAsync, but throws an exception if the command failed.</para>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, string LiftCurvePath) {
            AddLiftCurveCommand splatCommand = new AddLiftCurveCommand();
            splatCommand.SetLiftCurvePath(LiftCurvePath);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, splatCommand).Wait();
        }
        
        /// <summary>
        /// <para>Defines how the command is invoked asynchronously on the server with an invoke configuration.</para>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, string LiftCurvePath) {
            AddLiftCurveCommand splatCommand = new AddLiftCurveCommand();
            splatCommand.SetLiftCurvePath(LiftCurvePath);
            return context.InvokeAsync(invokeConfiguration, splatCommand);
        }
        
        /// <summary>
        /// <para>Same as InvokeAsync, but throws an exception if the command failed.</para>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, string LiftCurvePath) {
            AddLiftCurveCommand splatCommand = new AddLiftCurveCommand();
            splatCommand.SetLiftCurvePath(LiftCurvePath);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, splatCommand).Wait();
        }
        
        /// <summary>
        /// <para>Defines how the command is invoked asynchronously using the context of the running command.</para>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(string LiftCurvePath) {
            AddLiftCurveCommand splatCommand = new AddLiftCurveCommand();
            splatCommand.SetLiftCurvePath(LiftCurvePath);
            return CurrentContext.AsCommandContext.InvokeAsync(splatCommand);
        }
        
        /// <summary>
        /// <para>Same as InvokeAsync, but throws an exception if the command failed.</para>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(string LiftCurvePath) {
            AddLiftCurveCommand splatCommand = new AddLiftCurveCommand();
            splatCommand.SetLiftCurvePath(LiftCurvePath);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, splatCommand).Wait();
        }
        
        /// <summary>
        /// <para>Defines how the command is invoked asynchronously using the context of the running command with an invoke configuration.</para>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, string LiftCurvePath) {
            AddLiftCurveCommand splatCommand = new AddLiftCurveCommand();
            splatCommand.SetLiftCurvePath(LiftCurvePath);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, splatCommand);
        }
        
        /// <summary>
        /// <para>Same as InvokeAsync, but throws an exception if the command failed.</para>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, string LiftCurvePath) {
            AddLiftCurveCommand splatCommand = new AddLiftCurveCommand();
            splatCommand.SetLiftCurvePath(LiftCurvePath);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, splatCommand).Wait();
        }
        
        /// <summary>
        /// <para>Creates this command for usage as a command block parameter.</para>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static AddLiftCurveCommand Create() {
            return new AddLiftCurveCommand();
        }
        
        /// <summary>
        /// <para>Creates this command for usage as a command block parameter.</para>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static AddLiftCurveCommand Create(string LiftCurvePath) {
            AddLiftCurveCommand splatCommand = new AddLiftCurveCommand();
            splatCommand.SetLiftCurvePath(LiftCurvePath);
            return splatCommand;
        }
        
        /// <summary>
        /// <para>Sets the arguments for this command.</para>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public AddLiftCurveCommand SetLiftCurvePath(string new_LiftCurvePath) {
            this.LiftCurvePath = new_LiftCurvePath;
            _arguments_.Add("LiftCurvePath");
            return this;
        }
        
        /// <summary>
        /// <para>Same as InvokeAsync, but throws an exception if the command failed.</para>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context) {
            context.InvokeAsync(this).Wait();
        }
        
        /// <summary>
        /// <para>Defines how the command is invoked asynchronously on the server.</para>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return context.InvokeAsync(this);
        }
        
        /// <summary>
        /// <para>Same as InvokeAsync, but throws an exception if the command failed.</para>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context) {
            context.InvokeAsync(progressMonitor, this).Wait();
        }
        
        /// <summary>
        /// <para>Defines how the command is invoked asynchronously on the server with a progress monitor.</para>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context) {
            return context.InvokeAsync(progressMonitor, this);
        }
        
        /// <summary>
        /// <para>The arguments that were specified, in the order that they were specified.</para>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_ { 
            get {
                return _argumentsList_;
            }
            set {
                _argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
        }
        
        /// <summary>
        /// <para>Defines how the parameters documentation format is taken from the server.</para>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName) {
            return null;
        }
        
        /// <summary>
        /// <para>Ensures _argumentsList_ isn't null.</para>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_ {
            get {
                if ((_argumentsList_ == null)) {
                    _argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return _argumentsList_;
            }
        }
    }
}
