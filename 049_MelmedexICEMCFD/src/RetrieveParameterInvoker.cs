namespace Melmedex.ICEMCFD
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// Invoker for RetrieveParameter.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class RetrieveParameterInvoker
    {
        /// <summary>
        /// Invoker name.
        /// </summary>
        public static string Name = "RetrieveParameter";

        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Invoke async this command.
        /// </summary>
        public static Output<string> InvokeAsync(IProtectedContext context, DataContainerReference Container, string Name, int Task)
        {
            RetrieveParameterInvoker invoker = new RetrieveParameterInvoker();
            invoker.SetContainer(Container);
            invoker.SetName(Name);
            invoker.SetTask(Task);

            var Value = new Output<string>();
            invoker.SetValue(Value);

            context.InvokeAsync(RetrieveParameterInvoker.Name, invoker._args);

            return Value;
        }

        /// <summary>
        /// Invoke this command and wait.
        /// </summary>
        public static string InvokeAndWait(IProtectedContext context, DataContainerReference Container, string Name, int Task)
        {
            RetrieveParameterInvoker invoker = new RetrieveParameterInvoker();
            invoker.SetContainer(Container);
            invoker.SetName(Name);
            invoker.SetTask(Task);

            var Value = new Output<string>();
            invoker.SetValue(Value);

            context.InvokeAsync(RetrieveParameterInvoker.Name, invoker._args).Wait();

            return Value.Get();
        }

        /// <summary>
        /// RetrieveParameterInvoker constructor.
        /// </summary>
        public RetrieveParameterInvoker()
        {
        }

        /// <summary>
        /// Create.
        /// </summary>
        public static RetrieveParameterInvoker Create()
        {
            return new RetrieveParameterInvoker();
        }

        /// <summary>
        /// Set Container.
        /// </summary>
        public RetrieveParameterInvoker SetContainer(DataContainerReference Container)
        {
            _args[@"Container"] = Container;
            return this;
        }

        /// <summary>
        /// Set Name.
        /// </summary>
        public RetrieveParameterInvoker SetName(string Name)
        {
            _args[@"Name"] = Name;
            return this;
        }

        /// <summary>
        /// Set Task.
        /// </summary>
        public RetrieveParameterInvoker SetTask(int Task)
        {
            _args[@"Task"] = Task;
            return this;
        }

        /// <summary>
        /// Set Value.
        /// </summary>
        public RetrieveParameterInvoker SetValue(Output<string> Value)
        {
            _args[@"Value"] = Value;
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
