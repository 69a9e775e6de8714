namespace Melmedex.ICEMCFD
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// Invoker for CreateParameter.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateParameterInvoker
    {
        /// <summary>
        /// Invoker name.
        /// </summary>
        public static string Name = "CreateParameter";

        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Invoke async this command.
        /// </summary>
        public static Output<DataReference> InvokeAsync(IProtectedContext context, DataContainerReference Container, string Name, double Value, object isOutput)
        {
            CreateParameterInvoker invoker = new CreateParameterInvoker();
            invoker.SetContainer(Container);
            invoker.SetName(Name);
            invoker.SetValue(Value);
            invoker.SetisOutput(isOutput);

            var ParameterAdapterReference = new Output<DataReference>();
            invoker.SetParameterAdapterReference(ParameterAdapterReference);

            context.InvokeAsync(CreateParameterInvoker.Name, invoker._args);

            return ParameterAdapterReference;
        }

        /// <summary>
        /// Invoke this command and wait.
        /// </summary>
        public static DataReference InvokeAndWait(IProtectedContext context, DataContainerReference Container, string Name, double Value, object isOutput)
        {
            CreateParameterInvoker invoker = new CreateParameterInvoker();
            invoker.SetContainer(Container);
            invoker.SetName(Name);
            invoker.SetValue(Value);
            invoker.SetisOutput(isOutput);

            var ParameterAdapterReference = new Output<DataReference>();
            invoker.SetParameterAdapterReference(ParameterAdapterReference);

            context.InvokeAsync(CreateParameterInvoker.Name, invoker._args).Wait();

            return ParameterAdapterReference.Get();
        }

        /// <summary>
        /// CreateParameterInvoker constructor.
        /// </summary>
        public CreateParameterInvoker()
        {
        }

        /// <summary>
        /// Create.
        /// </summary>
        public static CreateParameterInvoker Create()
        {
            return new CreateParameterInvoker();
        }

        /// <summary>
        /// Set Container.
        /// </summary>
        public CreateParameterInvoker SetContainer(DataContainerReference Container)
        {
            _args[@"Container"] = Container;
            return this;
        }

        /// <summary>
        /// Set Name.
        /// </summary>
        public CreateParameterInvoker SetName(string Name)
        {
            _args[@"Name"] = Name;
            return this;
        }

        /// <summary>
        /// Set Value.
        /// </summary>
        public CreateParameterInvoker SetValue(double Value)
        {
            _args[@"Value"] = Value;
            return this;
        }

        /// <summary>
        /// Set isOutput.
        /// </summary>
        public CreateParameterInvoker SetisOutput(object isOutput)
        {
            _args[@"isOutput"] = isOutput;
            return this;
        }

        /// <summary>
        /// Set ParameterAdapterReference.
        /// </summary>
        public CreateParameterInvoker SetParameterAdapterReference(Output<DataReference> ParameterAdapterReference)
        {
            _args[@"ParameterAdapterReference"] = ParameterAdapterReference;
            return this;
        }

        /// <summary>
        /// Invoke this command and wait.
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invoke async this command.
        /// </summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
