namespace Melmedex.VistaTF.DataModel.Commands
{
    using System;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;

	/// <summary>
	/// A command invoker based upon the following properties.
	/// DefinitionName: UpdateSetupDataSources
	/// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateSetupDataSourcesInvoker
    {
		public static string Name = "UpdateSetupDataSources";

        /// <summary>
        /// Asynchronous invoke of the command 'UpdateSetupDataSources' and return a result
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, Object SourceContainers)
        {
            var invoker = new UpdateSetupDataSourcesInvoker();
            invoker.SetContainer(Container);
            invoker.SetSourceContainers(SourceContainers);
            return ((IQueryContext)context).InvokeAsync(UpdateSetupDataSourcesInvoker.Name, invoker._args);
        }

        /// <summary>
        /// Synchronous blocking invoke of the command 'UpdateSetupDataSources'
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, Object SourceContainers)
        {
            var invoker = new UpdateSetupDataSourcesInvoker();
            invoker.SetContainer(Container);
            invoker.SetSourceContainers(SourceContainers);
            ((IQueryContext)context).InvokeAsync(UpdateSetupDataSourcesInvoker.Name, invoker._args).Wait();
        }

        /// <summary>
        /// Start creating arguments for the command 'UpdateSetupDataSources'
        /// </summary>
        public static UpdateSetupDataSourcesInvoker Create()
        {
            return new UpdateSetupDataSourcesInvoker();
        }

        private ArgumentDictionary _args = new ArgumentDictionary();

		/// <summary>
        ///  Set argument 'Container', of type 'DataContainerReference'
        /// </summary>
        public UpdateSetupDataSourcesInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        /// <summary>
        ///  Set argument 'SourceContainers', of type 'Object'
        /// </summary>
        public UpdateSetupDataSourcesInvoker SetSourceContainers(Object SourceContainers)
        {
            _args["SourceContainers"] = SourceContainers;
            return this;
        }

        /// <summary>
        /// Synchronous blocking call of the command 'UpdateSetupDataSources'
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(UpdateSetupDataSourcesInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Asynchronous invoke of the command 'UpdateSetupDataSources' and return a result
        /// </summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(UpdateSetupDataSourcesInvoker.Name, _args);
        }
    }
}
