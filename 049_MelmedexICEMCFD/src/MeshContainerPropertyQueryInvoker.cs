namespace Melmedex.ICEMCFD
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// Invoker for MeshContainerPropertyQuery.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class MeshContainerPropertyQueryInvoker
    {
        /// <summary>
        /// Invoker name.
        /// </summary>
        public static string Name = "MeshContainerPropertyQuery";

        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Invoke async this command.
        /// </summary>
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            MeshContainerPropertyQueryInvoker invoker = new MeshContainerPropertyQueryInvoker();
            invoker.SetContainer(Container);

            var PropertiesEntity = new Output<DataReference>();
            invoker.SetPropertiesEntity(PropertiesEntity);

            context.InvokeAsync(MeshContainerPropertyQueryInvoker.Name, invoker._args);

            return PropertiesEntity;
        }

        /// <summary>
        /// Invoke this command and wait.
        /// </summary>
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            MeshContainerPropertyQueryInvoker invoker = new MeshContainerPropertyQueryInvoker();
            invoker.SetContainer(Container);

            var PropertiesEntity = new Output<DataReference>();
            invoker.SetPropertiesEntity(PropertiesEntity);

            context.InvokeAsync(MeshContainerPropertyQueryInvoker.Name, invoker._args).Wait();

            return PropertiesEntity.Get();
        }

        /// <summary>
        /// MeshContainerPropertyQueryInvoker constructor.
        /// </summary>
        public MeshContainerPropertyQueryInvoker()
        {
        }

        /// <summary>
        /// Create.
        /// </summary>
        public static MeshContainerPropertyQueryInvoker Create()
        {
            return new MeshContainerPropertyQueryInvoker();
        }

        /// <summary>
        /// Set Container.
        /// </summary>
        public MeshContainerPropertyQueryInvoker SetContainer(DataContainerReference Container)
        {
            _args[@"Container"] = Container;
            return this;
        }

        /// <summary>
        /// Set PropertiesEntity.
        /// </summary>
        public MeshContainerPropertyQueryInvoker SetPropertiesEntity(Output<DataReference> PropertiesEntity)
        {
            _args[@"PropertiesEntity"] = PropertiesEntity;
            return this;
        }

        /// <summary>
        /// Invoke this command and wait.
        /// </summary>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invoke async this command.
        /// </summary>
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
