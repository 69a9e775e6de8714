namespace Melmedex.ICEMCFD
{
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// Invoker for DuplicateMesh.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class DuplicateMeshInvoker
    {
        /// <summary>
        /// Invoker name.
        /// </summary>
        public static string Name = "DuplicateMesh";

        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Invoke async this command.
        /// </summary>
        public static Output<DataContainerReference> InvokeAsync(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, object AllSystemProperties)
        {
            DuplicateMeshInvoker invoker = new DuplicateMeshInvoker();
            invoker.SetName(Name);
            invoker.SetContainer(Container);
            invoker.SetUpstreamContainerMap(UpstreamContainerMap);

            var CreatedContainer = new Output<DataContainerReference>();
            invoker.SetCreatedContainer(CreatedContainer);
            invoker.SetAllSystemProperties(AllSystemProperties);

            context.InvokeAsync(DuplicateMeshInvoker.Name, invoker._args);

            return CreatedContainer;
        }

        /// <summary>
        /// Invoke this command and wait.
        /// </summary>
        public static DataContainerReference InvokeAndWait(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, object AllSystemProperties)
        {
            DuplicateMeshInvoker invoker = new DuplicateMeshInvoker();
            invoker.SetName(Name);
            invoker.SetContainer(Container);
            invoker.SetUpstreamContainerMap(UpstreamContainerMap);

            var CreatedContainer = new Output<DataContainerReference>();
            invoker.SetCreatedContainer(CreatedContainer);
            invoker.SetAllSystemProperties(AllSystemProperties);

            context.InvokeAsync(DuplicateMeshInvoker.Name, invoker._args).Wait();

            return CreatedContainer.Get();
        }

        /// <summary>
        /// DuplicateMeshInvoker constructor.
        /// </summary>
        public DuplicateMeshInvoker()
        {
        }

        /// <summary>
        /// Create.
        /// </summary>
        public static DuplicateMeshInvoker Create()
        {
            return new DuplicateMeshInvoker();
        }

        /// <summary>
        /// Set Name.
        /// </summary>
        public DuplicateMeshInvoker SetName(string Name)
        {
            _args[@"Name"] = Name;
            return this;
        }

        /// <summary>
        /// Set Container.
        /// </summary>
        public DuplicateMeshInvoker SetContainer(DataContainerReference Container)
        {
            _args[@"Container"] = Container;
            return this;
        }

        /// <summary>
        /// Set UpstreamContainerMap.
        /// </summary>
        public DuplicateMeshInvoker SetUpstreamContainerMap(Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap)
        {
            _args[@"UpstreamContainerMap"] = UpstreamContainerMap;
            return this;
        }

        /// <summary>
        /// Set CreatedContainer.
        /// </summary>
        public DuplicateMeshInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
        {
            _args[@"CreatedContainer"] = CreatedContainer;
            return this;
        }

        /// <summary>
        /// Set AllSystemProperties.
        /// </summary>
        public DuplicateMeshInvoker SetAllSystemProperties(object AllSystemProperties)
        {
            _args[@"AllSystemProperties"] = AllSystemProperties;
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
