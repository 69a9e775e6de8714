#pragma warning disable 1591

namespace Melmedex.ExternalLoad.Core.Commands.Standard
{
    [Melmedex.Core.Commands.Command("SetCONDType", Namespace = "ExternalLoad", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.API)]
    [Melmedex.Core.Commands.DataEntityMethodForJournalingAttribute("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup", "ExternalLoadFileDataProperty", "SetCONDType")]
    public class SetCONDType : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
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
        #region Generated From Command {SetCONDType} {ExternalLoad}
        /// <returns>The task object of the command that executed</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference FileDataProperty)
        {
            Melmedex.ExternalLoad.Core.Commands.Standard.SetCONDType SetCONDTypeCommand = new Melmedex.ExternalLoad.Core.Commands.Standard.SetCONDType();
            SetCONDTypeCommand.SetFileDataProperty(FileDataProperty);
            return context.InvokeAsync(SetCONDTypeCommand);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference FileDataProperty)
        {
            Melmedex.ExternalLoad.Core.Commands.Standard.SetCONDType SetCONDTypeCommand = new Melmedex.ExternalLoad.Core.Commands.Standard.SetCONDType();
            SetCONDTypeCommand.SetFileDataProperty(FileDataProperty);
            var invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, SetCONDTypeCommand).Wait();
        }

        /// <returns>The task object of the command that executed</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference FileDataProperty)
        {
            Melmedex.ExternalLoad.Core.Commands.Standard.SetCONDType SetCONDTypeCommand = new Melmedex.ExternalLoad.Core.Commands.Standard.SetCONDType();
            SetCONDTypeCommand.SetFileDataProperty(FileDataProperty);
            return context.InvokeAsync(progressMonitor, SetCONDTypeCommand);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference FileDataProperty)
        {
            Melmedex.ExternalLoad.Core.Commands.Standard.SetCONDType SetCONDTypeCommand = new Melmedex.ExternalLoad.Core.Commands.Standard.SetCONDType();
            SetCONDTypeCommand.SetFileDataProperty(FileDataProperty);
            var invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, SetCONDTypeCommand).Wait();
        }

        /// <returns>The task object of the command that executed</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference FileDataProperty)
        {
            Melmedex.ExternalLoad.Core.Commands.Standard.SetCONDType SetCONDTypeCommand = new Melmedex.ExternalLoad.Core.Commands.Standard.SetCONDType();
            SetCONDTypeCommand.SetFileDataProperty(FileDataProperty);
            return context.InvokeAsync(invokeConfiguration, SetCONDTypeCommand);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference FileDataProperty)
        {
            Melmedex.ExternalLoad.Core.Commands.Standard.SetCONDType SetCONDTypeCommand = new Melmedex.ExternalLoad.Core.Commands.Standard.SetCONDType();
            SetCONDTypeCommand.SetFileDataProperty(FileDataProperty);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, SetCONDTypeCommand).Wait();
        }

        /// <returns>The task object of the command that executed</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.DataReference FileDataProperty)
        {
            Melmedex.ExternalLoad.Core.Commands.Standard.SetCONDType SetCONDTypeCommand = new Melmedex.ExternalLoad.Core.Commands.Standard.SetCONDType();
            SetCONDTypeCommand.SetFileDataProperty(FileDataProperty);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(SetCONDTypeCommand);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.DataReference FileDataProperty)
        {
            Melmedex.ExternalLoad.Core.Commands.Standard.SetCONDType SetCONDTypeCommand = new Melmedex.ExternalLoad.Core.Commands.Standard.SetCONDType();
            SetCONDTypeCommand.SetFileDataProperty(FileDataProperty);
            var invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, SetCONDTypeCommand).Wait();
        }

        /// <returns>The task object of the command that executed</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference FileDataProperty)
        {
            Melmedex.ExternalLoad.Core.Commands.Standard.SetCONDType SetCONDTypeCommand = new Melmedex.ExternalLoad.Core.Commands.Standard.SetCONDType();
            SetCONDTypeCommand.SetFileDataProperty(FileDataProperty);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, SetCONDTypeCommand);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference FileDataProperty)
        {
            Melmedex.ExternalLoad.Core.Commands.Standard.SetCONDType SetCONDTypeCommand = new Melmedex.ExternalLoad.Core.Commands.Standard.SetCONDType();
            SetCONDTypeCommand.SetFileDataProperty(FileDataProperty);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, SetCONDTypeCommand).Wait();
        }



        /// <returns>A new, default constructed SetCONDType object</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.ExternalLoad.Core.Commands.Standard.SetCONDType Create()
        {
            return new Melmedex.ExternalLoad.Core.Commands.Standard.SetCONDType();
        }

        /// <returns>A new SetCONDType, constructed from the given arguments</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.ExternalLoad.Core.Commands.Standard.SetCONDType Create(Melmedex.Core.DataModel.DataReference FileDataProperty)
        {
            Melmedex.ExternalLoad.Core.Commands.Standard.SetCONDType SetCONDTypeCommand = new Melmedex.ExternalLoad.Core.Commands.Standard.SetCONDType();
            SetCONDTypeCommand.SetFileDataProperty(FileDataProperty);
            return SetCONDTypeCommand;
        }
        #endregion

        #region Generated By Argument {FileDataProperty}
        /// <returns>The SetCONDType object (for statement completion/command chaining)</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.ExternalLoad.Core.Commands.Standard.SetCONDType SetFileDataProperty(Melmedex.Core.DataModel.DataReference new_FileDataProperty)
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
