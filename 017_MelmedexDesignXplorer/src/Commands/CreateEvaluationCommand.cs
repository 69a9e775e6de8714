using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignXplorer.EvaluationManager;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.Core.Locale;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// The CreateEvaluation command
    /// </summary>
    [Command("CreateEvaluation", Namespace = "Parameters", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Visible)]
    public class CreateEvaluationCommand : Melmedex.Core.Commands.ICommand
    {
        [Parameter]
        public DataReference Model;

        [Parameter]
        public string Name;

        [Parameter(IsReturnValue = true)]
        public Output<DataReference> CreatedEvaluation;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        /// <summary>
        /// Full command implementation
        /// </summary>
        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            if (Model == null)
                throw new ArgumentNullException("Model");

            using (context.ContainerReadLock(Model.Container))
            {
                if (!context.Project.Implements<IDXMetaModel>(Model))
                    throw new ArgumentException("invalid data reference", "Model");
            }

            if (Name == null)
                throw new ArgumentNullException("Name");

            EvaluationContainer evaluationContainerObj = Addin.GetEvaluationContainerObject(context, Model);
            if (evaluationContainerObj == null)
                throw new ArgumentException(Message.Format("EvaluationContainer is null for Model {0}", Model), "Model");
            
            if (evaluationContainerObj.HasDataEntity(new TypeNamePair("Evaluation", Name)))
                throw new Exception(Message.Format("{0} EvaluationDataObject already exists in the container '{1}'", Name, evaluationContainerObj.Name));

            IEvaluationObject evaluationObj = new EvaluationObject();
            if (evaluationObj == null)
                throw new OutOfMemoryException("Failed to allocate Evaluation");

            DXEvaluationDataObject dxEvaluationDataObj;
            DataContainerReference writeLockContainer = evaluationContainerObj.ContainerReference;
            using (context.ContainerWriteLock(writeLockContainer))
            {
                dxEvaluationDataObj = new DXEvaluationDataObject(evaluationObj, Model, Name, evaluationContainerObj);
            }

            Output.SetIfNotNull(CreatedEvaluation, dxEvaluationDataObj.GetDataReference());
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference Model, string Name)
        {
            CreateEvaluationCommand command = Create(Model, Name);
            context.InvokeAsync(command);
            return command.CreatedEvaluation;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference Model, string Name)
        {
            CreateEvaluationCommand command = Create(Model, Name);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
            return command.CreatedEvaluation.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Model, string Name)
        {
            CreateEvaluationCommand command = Create(Model, Name);
            context.InvokeAsync(progressMonitor, command);
            return command.CreatedEvaluation;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Model, string Name)
        {
            CreateEvaluationCommand command = Create(Model, Name);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
            return command.CreatedEvaluation.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Model, string Name)
        {
            CreateEvaluationCommand command = Create(Model, Name);
            context.InvokeAsync(invokeConfiguration, command);
            return command.CreatedEvaluation;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Model, string Name)
        {
            CreateEvaluationCommand command = Create(Model, Name);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
            return command.CreatedEvaluation.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataReference Model, string Name)
        {
            CreateEvaluationCommand command = Create(Model, Name);
            CurrentContext.AsCommandContext.InvokeAsync(command);
            return command.CreatedEvaluation;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataReference Model, string Name)
        {
            CreateEvaluationCommand command = Create(Model, Name);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
            return command.CreatedEvaluation.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Model, string Name)
        {
            CreateEvaluationCommand command = Create(Model, Name);
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
            return command.CreatedEvaluation;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Model, string Name)
        {
            CreateEvaluationCommand command = Create(Model, Name);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
            return command.CreatedEvaluation.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateEvaluationCommand Create()
        {
            return new CreateEvaluationCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateEvaluationCommand Create(DataReference Model, string Name)
        {
            CreateEvaluationCommand command = new CreateEvaluationCommand();
            command.SetModel(Model);
            command.SetName(Name);
            command.SetCreatedEvaluation(new Output<DataReference>());
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateEvaluationCommand SetModel(DataReference new_Model)
        {
            Model = new_Model;
            _arguments_.Add("Model");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateEvaluationCommand SetName(string new_Name)
        {
            Name = new_Name;
            _arguments_.Add("Name");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateEvaluationCommand SetCreatedEvaluation(Output<DataReference> new_CreatedEvaluation)
        {
            CreatedEvaluation = new_CreatedEvaluation;
            _arguments_.Add("CreatedEvaluation");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IProtectedContext context)
        {
            if (CreatedEvaluation == null)
                SetCreatedEvaluation(new Output<DataReference>());
            context.InvokeAsync(this).Wait();
            return CreatedEvaluation.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProtectedContext context)
        {
            if (CreatedEvaluation == null)
                SetCreatedEvaluation(new Output<DataReference>());
            context.InvokeAsync(this);
            return CreatedEvaluation;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (CreatedEvaluation == null)
                SetCreatedEvaluation(new Output<DataReference>());
            context.InvokeAsync(progressMonitor, this).Wait();
            return CreatedEvaluation.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (CreatedEvaluation == null)
                SetCreatedEvaluation(new Output<DataReference>());
            context.InvokeAsync(progressMonitor, this);
            return CreatedEvaluation;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                    _argumentsList_ = new List<string>();
                return _argumentsList_;
            }
        }
    }
}
