using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Units;

namespace Melmedex.ICEMCFD
{
    [Command("CreateParameter")]
    public class CreateParameterCommand : ICommand, ICommandBase
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public string Name;

        [Parameter]
        public double Value;

        [Parameter(IsOptional = true, Default = false)]
        public bool isOutput;

        [Parameter(IsReturnValue = true)]
        public Output<DataReference> ParameterAdapterReference;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public CreateParameterCommand()
        {
        }

        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            ReadOnlyCollection<DataReference> references;
            using (context.ContainerReadLock(Container))
            {
                references = context.Project.GetDataReferencesByType(Container, "ParameterAdapter");
            }

            foreach (DataReference reference in references)
            {
                string paramName = null;
                using (context.ContainerReadLock(Container))
                {
                    paramName = (string)context.Project.GetProperty(reference, "ParameterName");
                }

                if (!string.IsNullOrEmpty(paramName) && paramName == Name)
                {
                    using (context.ContainerWriteLock(Container))
                    {
                        context.Project.SetProperty(reference, "Value", new Quantity(Value, string.Empty));
                    }
                    ParameterAdapterReference.Set(null);
                    return;
                }
            }

            DataObjectContainer dataObjectContainer;
            using (context.ContainerReadLock(Container))
            {
                dataObjectContainer = context.Project.GetContainerObject(Container, Addin.ContainerKey) as DataObjectContainer;
            }

            var dataSpec = new ParameterAdapterTypeSpec(typeof(Quantity), dataObjectContainer);

            dataSpec.DefineAdapterProperty("ParameterName", new StringSpec());
            dataSpec.SetValueSpecProperty("QuantityName", "Dimensionless");

            DataObject newParameter;

            using (context.ContainerWriteLock(dataObjectContainer.ContainerReference))
            {
                newParameter = new DynamicDataObject(dataSpec, "ICEMCFDParameter");
                newParameter.SetProperty("ParameterName", Name);
                newParameter.SetProperty("Value", new Quantity(Value, string.Empty));
                newParameter.TypeSpec.GetMember("Value").Usage = isOutput ? SpecUsage.Output : SpecUsage.Input;
                dataObjectContainer.AddDataObject(newParameter);
            }

            var parameter = ParameterManager.Commands.CreateParameterCommand.InvokeAndWait(context, newParameter.GetDataReference(), "Value", isOutput, isOutput, null, Name);
            ParameterAdapterReference.Set(parameter);

        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IProtectedContext context, DataContainerReference Container, string Name, double Value, bool isOutput)
        {
            var output = new Output<DataReference>();
            var command = Create(Container, Name, Value, isOutput).SetParameterAdapterReference(output);
            context.InvokeAsync(command);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IProtectedContext context, DataContainerReference Container, string Name, double Value, bool isOutput)
        {
            var output = new Output<DataReference>();
            var command = Create(Container, Name, Value, isOutput).SetParameterAdapterReference(output);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, string Name, double Value, bool isOutput)
        {
            var output = new Output<DataReference>();
            var command = Create(Container, Name, Value, isOutput).SetParameterAdapterReference(output);
            context.InvokeAsync(progressMonitor, command);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, string Name, double Value, bool isOutput)
        {
            var output = new Output<DataReference>();
            var command = Create(Container, Name, Value, isOutput).SetParameterAdapterReference(output);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Name, double Value, bool isOutput)
        {
            var output = new Output<DataReference>();
            var command = Create(Container, Name, Value, isOutput).SetParameterAdapterReference(output);
            context.InvokeAsync(invokeConfiguration, command);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Name, double Value, bool isOutput)
        {
            var output = new Output<DataReference>();
            var command = Create(Container, Name, Value, isOutput).SetParameterAdapterReference(output);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataContainerReference Container, string Name, double Value, bool isOutput)
        {
            var output = new Output<DataReference>();
            var command = Create(Container, Name, Value, isOutput).SetParameterAdapterReference(output);
            CurrentContext.AsCommandContext.InvokeAsync(command);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataContainerReference Container, string Name, double Value, bool isOutput)
        {
            var output = new Output<DataReference>();
            var command = Create(Container, Name, Value, isOutput).SetParameterAdapterReference(output);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Name, double Value, bool isOutput)
        {
            var output = new Output<DataReference>();
            var command = Create(Container, Name, Value, isOutput).SetParameterAdapterReference(output);
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Name, double Value, bool isOutput)
        {
            var output = new Output<DataReference>();
            var command = Create(Container, Name, Value, isOutput).SetParameterAdapterReference(output);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateParameterCommand Create()
        {
            return new CreateParameterCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateParameterCommand Create(DataContainerReference Container, string Name, double Value)
        {
            var command = new CreateParameterCommand();
            command.SetContainer(Container);
            command.SetName(Name);
            command.SetValue(Value);
            command.SetParameterAdapterReference(new Output<DataReference>());
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CreateParameterCommand Create(DataContainerReference Container, string Name, double Value, bool isOutput)
        {
            var command = new CreateParameterCommand();
            command.SetContainer(Container);
            command.SetName(Name);
            command.SetValue(Value);
            command.SetisOutput(isOutput);
            command.SetParameterAdapterReference(new Output<DataReference>());
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateParameterCommand SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateParameterCommand SetName(string new_Name)
        {
            Name = new_Name;
            _arguments_.Add("Name");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateParameterCommand SetValue(double new_Value)
        {
            Value = new_Value;
            _arguments_.Add("Value");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateParameterCommand SetisOutput(bool new_isOutput)
        {
            isOutput = new_isOutput;
            _arguments_.Add("isOutput");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CreateParameterCommand SetParameterAdapterReference(Output<DataReference> new_ParameterAdapterReference)
        {
            ParameterAdapterReference = new_ParameterAdapterReference;
            _arguments_.Add("ParameterAdapterReference");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IProtectedContext context)
        {
            if (ParameterAdapterReference == null)
            {
                SetParameterAdapterReference(new Output<DataReference>());
            }
            context.InvokeAsync(this).Wait();
            return ParameterAdapterReference.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProtectedContext context)
        {
            if (ParameterAdapterReference == null)
            {
                SetParameterAdapterReference(new Output<DataReference>());
            }
            context.InvokeAsync(this);
            return ParameterAdapterReference;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (ParameterAdapterReference == null)
            {
                SetParameterAdapterReference(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return ParameterAdapterReference.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (ParameterAdapterReference == null)
            {
                SetParameterAdapterReference(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this);
            return ParameterAdapterReference;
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
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }
    }
}
