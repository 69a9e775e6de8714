namespace Melmedex.ExternalLoad.Core.Commands.Standard {
    using Melmedex.Addins.Infrastructure.CommandUtilities;
    using Melmedex.Core.Commands;
    using Melmedex.Core.ProgressMonitoring;
    using System.Collections.Generic;

    [Melmedex.Core.Commands.DataEntityMethodForJournalingAttribute("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup", "ExternalLoadFileDataProperty", "SetSIPType")][CommandAttribute("SetSIPType", Namespace = "ExternalLoad", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    public class SetSIPType : CommandHelper {
        /// <summary>
        /// FileDataProperty that needs to be modified
        /// </summary>
        [ParameterAttribute]
        public Melmedex.Core.DataModel.DataReference FileDataProperty;

        public override void ExecuteCommand(IFullContext context) {
            ExternalDataHelper.UpdateColumnsDataForBinaryFile(context, FileDataProperty);
            RemoveSupportingFiles.InvokeAndWait(context, FileDataProperty);
        }

        public override void ValidateArguments(IFullContext context) {
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.DataReference FileDataProperty) {
            SetSIPType command = new SetSIPType();
            command.SetFileDataProperty(FileDataProperty);
            return context.InvokeAsync(command);
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.DataReference FileDataProperty) {
            SetSIPType command = new SetSIPType();
            command.SetFileDataProperty(FileDataProperty);
            InvokeConfiguration invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfig, command).Wait();
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference FileDataProperty) {
            SetSIPType command = new SetSIPType();
            command.SetFileDataProperty(FileDataProperty);
            return context.InvokeAsync(progressMonitor, command);
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference FileDataProperty) {
            SetSIPType command = new SetSIPType();
            command.SetFileDataProperty(FileDataProperty);
            InvokeConfiguration invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            invokeConfig.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfig, command).Wait();
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference FileDataProperty) {
            SetSIPType command = new SetSIPType();
            command.SetFileDataProperty(FileDataProperty);
            return context.InvokeAsync(invokeConfiguration, command);
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference FileDataProperty) {
            SetSIPType command = new SetSIPType();
            command.SetFileDataProperty(FileDataProperty);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.DataReference FileDataProperty) {
            SetSIPType command = new SetSIPType();
            command.SetFileDataProperty(FileDataProperty);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.DataReference FileDataProperty) {
            SetSIPType command = new SetSIPType();
            command.SetFileDataProperty(FileDataProperty);
            InvokeConfiguration invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfig, command).Wait();
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference FileDataProperty) {
            SetSIPType command = new SetSIPType();
            command.SetFileDataProperty(FileDataProperty);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference FileDataProperty) {
            SetSIPType command = new SetSIPType();
            command.SetFileDataProperty(FileDataProperty);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetSIPType Create() {
            return new SetSIPType();
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetSIPType Create(Melmedex.Core.DataModel.DataReference FileDataProperty) {
            SetSIPType command = new SetSIPType();
            command.SetFileDataProperty(FileDataProperty);
            return command;
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetSIPType SetFileDataProperty(Melmedex.Core.DataModel.DataReference new_FileDataProperty) {
            this.FileDataProperty = new_FileDataProperty;
            _arguments_.Add("FileDataProperty");
            return this;
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context) {
            context.InvokeAsync(this).Wait();
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return context.InvokeAsync(this);
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context) {
            context.InvokeAsync(progressMonitor, this).Wait();
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context) {
            return context.InvokeAsync(progressMonitor, this);
        }
        /// <summary>
        /// Gets or sets which arguments of this Command should be indicated as explicitly specified.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_ {
            get { return _argumentsList_; }
            set { _argumentsList_ = new System.Collections.Generic.List<string>(value); }
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName) {
            if (paramName.Length == 0) {
                return "<summary>\r\n Sets the changes for the SIP format type\r\n </summary>";
            } else {
                if ((paramName == "FileDataProperty")) {
                    return "FileDataProperty that needs to be modified";
                } else {
                    return null;
                }
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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
