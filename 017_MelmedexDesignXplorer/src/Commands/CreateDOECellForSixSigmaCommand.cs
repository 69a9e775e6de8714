using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
 
namespace Melmedex.DesignXplorer.Commands
{
    [Melmedex.Core.Commands.Command("CreateDOECellForSixSigma",Namespace = "Parameters",Exposure = Melmedex.Core.DataSpecs.ExposureLevel.ExposeInputsInDef)]
    public class CreateDOECellForSixSigmaCommand : DesignXplorer.Commands.BaseCreateCellCommand
    {
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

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

        protected override bool AllowUncertainty 
        {
            get { return true; }
        }

        internal override void PostAddContainerToProject(IFullContext context)
        {
            CreateDiscreteLevels(context, ContainerObj);

            List<DataReference> inputRefs;

            using (ContainerObj.LockForReads(context))
            {
                inputRefs = ContainerObj.InputsFromContainerNoLock(context);
            }

            foreach (DataReference inputRef in inputRefs)
            {
                DesignXplorer.DataModel.InputParameterDataObject inputPt = context.Project.TryBind<DesignXplorer.DataModel.InputParameterDataObject>(inputRef);
                if (inputPt.AllowUncertainty)
                {
                    DesignXplorer.DataModel.DistributionChartDataObject distr;
                    using (ContainerObj.LockForWrites(context))
                    {
                        context.Project.SetProperty(inputRef, "Type", DesignXplorer.API.Common.enumSimulationType.Uncertainty);

                        distr = new DesignXplorer.DataModel.DistributionChartDataObject(@"Distribution" + inputRef.Name, ContainerObj);
                    }
                    distr.Create(context, inputRef);
                    ContainerObj.ChartFeatures.Add(distr.GetDataReference());
                }
            }
            ((DesignXplorer.DataModel.DOEModelDataObject)MMObj).SetMethod(context, null);
            base.PostAddContainerToProject(context);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            CreateDOECellForSixSigmaCommand command = new CreateDOECellForSixSigmaCommand();
            return context.InvokeAsync(command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context)
        {
            CreateDOECellForSixSigmaCommand command = new CreateDOECellForSixSigmaCommand();
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor)
        {
            CreateDOECellForSixSigmaCommand command = new CreateDOECellForSixSigmaCommand();
            return context.InvokeAsync(progressMonitor, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor)
        {
            CreateDOECellForSixSigmaCommand command = new CreateDOECellForSixSigmaCommand();
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration)
        {
            CreateDOECellForSixSigmaCommand command = new CreateDOECellForSixSigmaCommand();
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration)
        {
            CreateDOECellForSixSigmaCommand command = new CreateDOECellForSixSigmaCommand();
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync()
        {
            CreateDOECellForSixSigmaCommand command = new CreateDOECellForSixSigmaCommand();
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait()
        {
            CreateDOECellForSixSigmaCommand command = new CreateDOECellForSixSigmaCommand();
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration)
        {
            CreateDOECellForSixSigmaCommand command = new CreateDOECellForSixSigmaCommand();
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration)
        {
            CreateDOECellForSixSigmaCommand command = new CreateDOECellForSixSigmaCommand();
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateDOECellForSixSigmaCommand Create()
        {
            return new CreateDOECellForSixSigmaCommand();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            return null;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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
    }
}
