namespace Melmedex.VistaTF.DataModel.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;

	/// <summary>
	/// A command invoker based upon the following properties.
	/// DefinitionName: ResetContainer
	/// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ResetContainerInvoker
    {
		public static string Name = "ResetContainer";

        /// <summary>
        /// Asynchronous invoke of the command 'ResetContainer' and return a result
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            var invoker = new ResetContainerInvoker();
            invoker.SetContainer(Container);
            return ((IQueryContext)context).InvokeAsync(ResetContainerInvoker.Name, invoker._args);
        }

        /// <summary>
        /// Synchronous blocking invoke of the command 'ResetContainer'
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var invoker = new ResetContainerInvoker();
            invoker.SetContainer(Container);
            ((IQueryContext)context).InvokeAsync(ResetContainerInvoker.Name, invoker._args).Wait();
        }

        /// <summary>
        /// Start creating arguments for the command 'ResetContainer'
        /// </summary>
        public static ResetContainerInvoker Create()
        {
            return new ResetContainerInvoker();
        }

        private ArgumentDictionary _args = new ArgumentDictionary();

		/// <summary>
        ///  Set argument 'Container', of type 'DataContainerReference'
        /// </summary>
        public ResetContainerInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        /// <summary>
        /// Synchronous blocking call of the command 'ResetContainer'
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(ResetContainerInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Asynchronous invoke of the command 'ResetContainer' and return a result
        /// </summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(ResetContainerInvoker.Name, _args);
        }
    }
}
