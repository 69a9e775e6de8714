namespace Melmedex.VistaTF.DataModel.Commands
{
    using System;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;

	/// <summary>
	/// A command invoker based upon the following properties.
	/// DefinitionName: UpdateSolutionDataSources
	/// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateSolutionDataSourcesInvoker
    {
		public static string Name = "UpdateSolutionDataSources";

        /// <summary>
        /// Asynchronous invoke of the command 'UpdateSolutionDataSources' and return a result
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, Object SourceContainers)
        {
            var invoker = new UpdateSolutionDataSourcesInvoker();
            invoker.SetContainer(Container);
            invoker.SetSourceContainers(SourceContainers);
            return ((IQueryContext)context).InvokeAsync(UpdateSolutionDataSourcesInvoker.Name, invoker._args);
        }

        /// <summary>
        /// Synchronous blocking invoke of the command 'UpdateSolutionDataSources'
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, Object SourceContainers)
        {
            var invoker = new UpdateSolutionDataSourcesInvoker();
            invoker.SetContainer(Container);
            invoker.SetSourceContainers(SourceContainers);
            ((IQueryContext)context).InvokeAsync(UpdateSolutionDataSourcesInvoker.Name, invoker._args).Wait();
        }

        /// <summary>
        /// Start creating arguments for the command 'UpdateSolutionDataSources'
        /// </summary>
        public static UpdateSolutionDataSourcesInvoker Create()
        {
            return new UpdateSolutionDataSourcesInvoker();
        }

        private ArgumentDictionary _args = new ArgumentDictionary();

		/// <summary>
        ///  Set argument 'Container', of type 'DataContainerReference'
        /// </summary>
        public UpdateSolutionDataSourcesInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        /// <summary>
        ///  Set argument 'SourceContainers', of type 'Object'
        /// </summary>
        public UpdateSolutionDataSourcesInvoker SetSourceContainers(Object SourceContainers)
        {
            _args["SourceContainers"] = SourceContainers;
            return this;
        }

        /// <summary>
        /// Synchronous blocking call of the command 'UpdateSolutionDataSources'
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(UpdateSolutionDataSourcesInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Asynchronous invoke of the command 'UpdateSolutionDataSources' and return a result
        /// </summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(UpdateSolutionDataSourcesInvoker.Name, _args);
        }
    }
}
