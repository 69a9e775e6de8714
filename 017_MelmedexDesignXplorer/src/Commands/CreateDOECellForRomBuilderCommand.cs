using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
 
namespace Melmedex.DesignXplorer.Commands
{
    [Melmedex.Core.Commands.Command("CreateDOECellForRomBuilder",Namespace = "Parameters",Exposure = Melmedex.Core.DataSpecs.ExposureLevel.ExposeInputsInDef)]
    public class CreateDOECellForRomBuilderCommand : DesignXplorer.Commands.BaseCreateCellCommand
    {
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;

        protected override string DataContainerType
        {
            get { return "Melmedex.DesignXplorer.Commands.Addin:DOE"; }
        }

        protected override DesignXplorer.MetaModelManager.enumMetaModelNature Nature
        {
            get { return DesignXplorer.MetaModelManager.enumMetaModelNature.DOE; }
        }

        protected override System.Type ModelType
        {
            get { return typeof(DesignXplorer.DataModel.DOEModelDataObject); }
        }

        internal override void PostAddContainerToProject(IFullContext context)
        {
            CreateDiscreteLevels(context, ContainerObj);
            ((DesignXplorer.DataModel.DOEModelDataObject)MMObj).SetMethod(context, null);
            ((DesignXplorer.DataModel.DOEModelDataObject)MMObj).AllowRomBuilderSetting();

            // create the design info extractor
            DesignXplorer.DataModel.SelectableFieldContextDataObject designInfoExtractor = null;
            using (context.ContainerWriteLock(ContainerObj.ContainerReference))
            {
                designInfoExtractor = new DesignXplorer.DataModel.SelectableFieldContextDataObject(@"SelectableFieldContext", ContainerObj, context, MMObj);
            }

            // check can run cannot run reasons
            // the info file may be moved / deleted by user after building the model so if the info file doesn't exist.. invalidate outputs by raising CannotRunReason
            MMObj.State.CheckCannotRunReasons(DesignXplorer.DataModel.CannotRunReasons.DOE_InfoFileDoesNotExist, designInfoExtractor.InfoFileExist);

            base.PostAddContainerToProject(context);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            CreateDOECellForRomBuilderCommand command = new CreateDOECellForRomBuilderCommand();
            return context.InvokeAsync(command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context)
        {
            CreateDOECellForRomBuilderCommand command = new CreateDOECellForRomBuilderCommand();
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor)
        {
            CreateDOECellForRomBuilderCommand command = new CreateDOECellForRomBuilderCommand();
            return context.InvokeAsync(progressMonitor, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor)
        {
            CreateDOECellForRomBuilderCommand command = new CreateDOECellForRomBuilderCommand();
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration)
        {
            CreateDOECellForRomBuilderCommand command = new CreateDOECellForRomBuilderCommand();
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration)
        {
            CreateDOECellForRomBuilderCommand command = new CreateDOECellForRomBuilderCommand();
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync()
        {
            CreateDOECellForRomBuilderCommand command = new CreateDOECellForRomBuilderCommand();
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait()
        {
            CreateDOECellForRomBuilderCommand command = new CreateDOECellForRomBuilderCommand();
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration)
        {
            CreateDOECellForRomBuilderCommand command = new CreateDOECellForRomBuilderCommand();
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration)
        {
            CreateDOECellForRomBuilderCommand command = new CreateDOECellForRomBuilderCommand();
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateDOECellForRomBuilderCommand Create()
        {
            return new CreateDOECellForRomBuilderCommand();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new System.Collections.Generic.List<string>(value); }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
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
    }
}
