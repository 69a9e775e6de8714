using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.Collections.Generic;
using Melmedex.Utilities;

namespace Melmedex.ICEngine.Commands
{
    [Command("ICEWriteSetupSetting", Namespace = "ICEngine", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Scripting)]
    [DataContainerMethodForJournaling("Melmedex.ICEngine.Addin:ICESetupContainer", "ICEWriteSetupSetting")]
    public class ICEWriteSetupSetting : ICommand
    {
        ///<summary>
        /// This command will send a coomand to Mesh command script engine
        /// </summary>

        [Parameter]
        public DataContainerReference contRef;

        [Parameter]
        public string filepath;

#pragma warning disable 1591 // disable warning for missing comments
        public void Execute(IFullContext context)
        {
            ICUtility.setICESetupComponent(contRef);
            ICUtility.writeXML(filepath);
        }

        #region Methods to invoke this command

        /// <summary>
        /// Invokes command asynchronously on the specified context with the corresponding argument values. The command will be started
        /// with default execution flags. You must keep a reference on the returned CommandAsyncResult to check if the command has finished
        /// and to wait for its end. 
        /// </summary>

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, string filepath)
        {
            ICEWriteSetupSetting command = new ICEWriteSetupSetting();
            command.SetcontRef(contRef);
            command.Setfilepath(filepath);
            return context.InvokeAsync(command);
        }

        /// <summary>
        /// Invokes command synchronously on the specified context with the corresponding argument values. The command will be started
        /// with default execution flags.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, string filepath)
        {
            ICEWriteSetupSetting command = new ICEWriteSetupSetting();
            command.SetcontRef(contRef);
            command.Setfilepath(filepath);
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Invokes command asynchronously on the specified context with the corresponding argument values, optionally reporting to an
        /// IProgressMonitor.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, string filepath)
        {
            ICEWriteSetupSetting command = new ICEWriteSetupSetting();
            command.SetcontRef(contRef);
            command.Setfilepath(filepath);
            return context.InvokeAsync(progressMonitor, command);
        }
        /// <summary>
        /// Invokes command synchronously on the specified context with the corresponding argument values, optionally reporting to an
        /// IProgressMonitor. 
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, string filepath)
        {
            ICEWriteSetupSetting command = new ICEWriteSetupSetting();
            command.SetcontRef(contRef);
            command.Setfilepath(filepath);
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Invokes command asynchronously on the specified context with the corresponding argument values, using the given invoke configuration.
        /// You must keep a reference on the returned CommandAsyncResult to check if the command has finished
        /// and to wait for its end. NOTE: Some parameters may not be understood / used and may be silently ignored.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, string filepath)
        {
            ICEWriteSetupSetting command = new ICEWriteSetupSetting();
            command.SetcontRef(contRef);
            command.Setfilepath(filepath);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Invokes command synchronously on the specified context with the corresponding argument values, using the given invoke
        /// configuration. NOTE: Some parameters may not be understood / used and may be silently ignored.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, string filepath)
        {
            ICEWriteSetupSetting command = new ICEWriteSetupSetting();
            command.SetcontRef(contRef);
            command.Setfilepath(filepath);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Invokes command asynchronously in the CurrentContext with the corresponding argument values. The command will be started
        /// with default execution flags. You must keep a reference on the returned CommandAsyncResult to check if the command has finished
        /// and to wait for its end.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, string filepath)
        {
            ICEWriteSetupSetting command = new ICEWriteSetupSetting();
            command.SetcontRef(contRef);
            command.Setfilepath(filepath);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        /// <summary>
        /// Invokes command synchronously in the CurrentContext with the corresponding argument values. The command will be started
        /// with default execution flags.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, string filepath)
        {
            ICEWriteSetupSetting command = new ICEWriteSetupSetting();
            command.SetcontRef(contRef);
            command.Setfilepath(filepath);
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Invokes command asynchronously in the CurrentContext with the corresponding argument values, using the given invoke configuration.
        /// You must keep a reference on the returned CommandAsyncResult to check if the command has finished
        /// and to wait for its end. NOTE: Some parameters may not be understood / used and may be silently ignored.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, string filepath)
        {
            ICEWriteSetupSetting command = new ICEWriteSetupSetting();
            command.SetcontRef(contRef);
            command.Setfilepath(filepath);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Invokes command synchronously in the CurrentContext with the corresponding argument values, using the given invoke
        /// configuration. NOTE: Some parameters may not be understood / used and may be silently ignored.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, string filepath)
        {
            ICEWriteSetupSetting command = new ICEWriteSetupSetting();
            command.SetcontRef(contRef);
            command.Setfilepath(filepath);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Create command.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ICEWriteSetupSetting Create()
        {
            return new ICEWriteSetupSetting();
        }

        /// <summary>
        /// Create command with specified argument values.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ICEWriteSetupSetting Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, string filepath)
        {
            ICEWriteSetupSetting command = new ICEWriteSetupSetting();
            command.SetcontRef(contRef);
            command.Setfilepath(filepath);
            return command;
        }

        /// <summary>
        /// Sets the value of the command argument contRef.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ICEWriteSetupSetting SetcontRef(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_contRef)
        {
            this.contRef = new_contRef;
            _arguments_.Add("contRef");
            return this;
        }
        /// <summary>
        /// Sets the value of the command argument filepath.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ICEWriteSetupSetting Setfilepath(string new_filepath)
        {
            this.filepath = new_filepath;
            _arguments_.Add("filepath");
            return this;
        }

        #endregion

        #region Context-free invocations

        /// <summary>
        /// Invokes command synchronously on the specified context with the previously specified argument values, while not reporting
        /// progress to any IProgressMonitor.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        /// <summary>
        /// Invokes command asynchronously on the specified context with the previously specified argument values, while not explicitly reporting
        /// progress to any IProgressMonitor.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <summary>
        /// Invokes command synchronously on the specified context with the previously specified argument values.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>
        /// Invokes command asynchronously on the specified context with the previously specified argument values,  optionally reporting
        /// to an IProgressMonitor.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        #endregion
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_ = null;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new System.Collections.Generic.List<string>(value); }
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            switch (paramName)
            {
                case "":
                    return "<summary>\r\n This command will send a coomand to Mesh command script engine\r\n </summary>";
                default: break;
            }
            return null;
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return _argumentsList_;
            }
        }

#pragma warning restore 1591


    }

}
