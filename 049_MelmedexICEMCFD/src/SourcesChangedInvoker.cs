namespace Melmedex.ICEMCFD
{
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// Invoker for SourcesChanged.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SourcesChangedInvoker
    {
        /// <summary>
        /// Invoker name.
        /// </summary>
        public static string Name = "SourcesChanged";

        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Invoke async this command.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, Dictionary<string, List<DataContainerReference>> SourceContainers)
        {
            SourcesChangedInvoker invoker = new SourcesChangedInvoker();
            invoker.SetContainer(Container);
            invoker.SetSourceContainers(SourceContainers);

            return context.InvokeAsync(SourcesChangedInvoker.Name, invoker._args);
        }

        /// <summary>
        /// Invoke this command and wait.
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, Dictionary<string, List<DataContainerReference>> SourceContainers)
        {
            SourcesChangedInvoker invoker = new SourcesChangedInvoker();
            invoker.SetContainer(Container);
            invoker.SetSourceContainers(SourceContainers);

            context.InvokeAsync(SourcesChangedInvoker.Name, invoker._args).Wait();
        }

        /// <summary>
        /// SourcesChangedInvoker constructor.
        /// </summary>
        public SourcesChangedInvoker()
        {
        }

        /// <summary>
        /// Create.
        /// </summary>
        public static SourcesChangedInvoker Create()
        {
            return new SourcesChangedInvoker();
        }

        /// <summary>
        /// Set Container.
        /// </summary>
        public SourcesChangedInvoker SetContainer(DataContainerReference Container)
        {
            _args[@"Container"] = Container;
            return this;
        }

        /// <summary>
        /// Set SourceContainers.
        /// </summary>
        public SourcesChangedInvoker SetSourceContainers(Dictionary<string, List<DataContainerReference>> SourceContainers)
        {
            _args[@"SourceContainers"] = SourceContainers;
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
