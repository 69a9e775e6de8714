#pragma warning disable 1591

namespace Melmedex.ExternalLoad.Core.Commands.Standard
{
    /// <summary>
    ///  Sets the changes for the BRD format type
    /// </summary>
    [Melmedex.Core.Commands.Command("SetBRDType", Namespace = "ExternalLoad", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.API)]
    [Melmedex.Core.Commands.DataEntityMethodForJournalingAttribute("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup", "ExternalLoadFileDataProperty", "SetBRDType")]
    public class SetBRDType : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        [Melmedex.Core.Commands.Parameter]
        public Melmedex.Core.DataModel.DataReference FileDataProperty;
		
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
			context.InvokeAsync(this).Wait();
		}
		
		
        /// <returns>The task object of the command that executed</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
			return context.InvokeAsync(this);
		}
		
		
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
			context.InvokeAsync(progressMonitor, this).Wait();
		}
		
		
        /// <returns>The task object of the command that executed</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
			return context.InvokeAsync(progressMonitor, this);
		}

        public override void ExecuteCommand(Melmedex.Core.Commands.IFullContext context)
        {
		 	ExternalDataHelper.UpdateColumnsDataForBinaryFile(context, FileDataProperty);
            Melmedex.ExternalLoad.Core.Commands.Standard.RemoveSupportingFiles.InvokeAndWait(context, FileDataProperty);
        }

        /// <summary>
        /// Provides an opportunity to validate the arguments to the command
        /// prior to invocation.
        /// </summary>
        public override void ValidateArguments(Melmedex.Core.Commands.IFullContext context)
        {
        }

        #region Generated Code
        #region Generated From Command {SetBRDType} {ExternalLoad}
        /// <returns>The task object of the command that executed</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference FileDataProperty)
        {
            Melmedex.ExternalLoad.Core.Commands.Standard.SetBRDType SetBRDTypeCommand = new Melmedex.ExternalLoad.Core.Commands.Standard.SetBRDType();
            SetBRDTypeCommand.SetFileDataProperty(FileDataProperty);
            return context.InvokeAsync(SetBRDTypeCommand);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference FileDataProperty)
        {
            Melmedex.ExternalLoad.Core.Commands.Standard.SetBRDType SetBRDTypeCommand = new Melmedex.ExternalLoad.Core.Commands.Standard.SetBRDType();
            SetBRDTypeCommand.SetFileDataProperty(FileDataProperty);
            var invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, SetBRDTypeCommand).Wait();
        }

        /// <returns>The task object of the command that executed</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference FileDataProperty)
        {
            Melmedex.ExternalLoad.Core.Commands.Standard.SetBRDType SetBRDTypeCommand = new Melmedex.ExternalLoad.Core.Commands.Standard.SetBRDType();
            SetBRDTypeCommand.SetFileDataProperty(FileDataProperty);
            return context.InvokeAsync(progressMonitor, SetBRDTypeCommand);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference FileDataProperty)
        {
            Melmedex.ExternalLoad.Core.Commands.Standard.SetBRDType SetBRDTypeCommand = new Melmedex.ExternalLoad.Core.Commands.Standard.SetBRDType();
            SetBRDTypeCommand.SetFileDataProperty(FileDataProperty);
            var invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, SetBRDTypeCommand).Wait();
        }

        /// <returns>The task object of the command that executed</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference FileDataProperty)
        {
            Melmedex.ExternalLoad.Core.Commands.Standard.SetBRDType SetBRDTypeCommand = new Melmedex.ExternalLoad.Core.Commands.Standard.SetBRDType();
            SetBRDTypeCommand.SetFileDataProperty(FileDataProperty);
            return context.InvokeAsync(invokeConfiguration, SetBRDTypeCommand);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference FileDataProperty)
        {
            Melmedex.ExternalLoad.Core.Commands.Standard.SetBRDType SetBRDTypeCommand = new Melmedex.ExternalLoad.Core.Commands.Standard.SetBRDType();
            SetBRDTypeCommand.SetFileDataProperty(FileDataProperty);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, SetBRDTypeCommand).Wait();
        }

        /// <returns>The task object of the command that executed</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.DataReference FileDataProperty)
        {
            Melmedex.ExternalLoad.Core.Commands.Standard.SetBRDType SetBRDTypeCommand = new Melmedex.ExternalLoad.Core.Commands.Standard.SetBRDType();
            SetBRDTypeCommand.SetFileDataProperty(FileDataProperty);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(SetBRDTypeCommand);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.DataReference FileDataProperty)
        {
            Melmedex.ExternalLoad.Core.Commands.Standard.SetBRDType SetBRDTypeCommand = new Melmedex.ExternalLoad.Core.Commands.Standard.SetBRDType();
            SetBRDTypeCommand.SetFileDataProperty(FileDataProperty);
            var invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, SetBRDTypeCommand).Wait();
        }

        /// <returns>The task object of the command that executed</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference FileDataProperty)
        {
            Melmedex.ExternalLoad.Core.Commands.Standard.SetBRDType SetBRDTypeCommand = new Melmedex.ExternalLoad.Core.Commands.Standard.SetBRDType();
            SetBRDTypeCommand.SetFileDataProperty(FileDataProperty);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, SetBRDTypeCommand);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference FileDataProperty)
        {
            Melmedex.ExternalLoad.Core.Commands.Standard.SetBRDType SetBRDTypeCommand = new Melmedex.ExternalLoad.Core.Commands.Standard.SetBRDType();
            SetBRDTypeCommand.SetFileDataProperty(FileDataProperty);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, SetBRDTypeCommand).Wait();
        }



        /// <returns>A new, default constructed SetBRDType object</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.ExternalLoad.Core.Commands.Standard.SetBRDType Create()
        {
            return new Melmedex.ExternalLoad.Core.Commands.Standard.SetBRDType();
        }

        /// <returns>A new SetBRDType, constructed from the given arguments</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.ExternalLoad.Core.Commands.Standard.SetBRDType Create(Melmedex.Core.DataModel.DataReference FileDataProperty)
        {
            Melmedex.ExternalLoad.Core.Commands.Standard.SetBRDType SetBRDTypeCommand = new Melmedex.ExternalLoad.Core.Commands.Standard.SetBRDType();
            SetBRDTypeCommand.SetFileDataProperty(FileDataProperty);
            return SetBRDTypeCommand;
        }
        #endregion

        #region Generated By Argument {FileDataProperty}
        /// <returns>The SetBRDType object (for statement completion/command chaining)</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.ExternalLoad.Core.Commands.Standard.SetBRDType SetFileDataProperty(Melmedex.Core.DataModel.DataReference new_FileDataProperty)
        {
            this.FileDataProperty = new_FileDataProperty;
            this._arguments_.Add("FileDataProperty");
            return this;
        }
        #endregion

        #region Generated Members
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new System.Collections.Generic.List<string>(value); }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName == "FileDataProperty")
               return "FileDataProperty that needs to be modified";
            if (paramName == "")
               return "<summary>\r\n Sets the changes for the BRD format type\r\n </summary>";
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

        #endregion
        #endregion
    }
}
