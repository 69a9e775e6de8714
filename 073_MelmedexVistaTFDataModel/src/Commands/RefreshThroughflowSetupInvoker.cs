namespace Melmedex.VistaTF.DataModel.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;

	/// <summary>
	/// A command invoker based upon the following properties.
	/// DefinitionName: RefreshThroughflowSetup
	/// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RefreshThroughflowSetupInvoker
    {
		public static string Name = "RefreshThroughflowSetup";

        /// <summary>
        /// Asynchronous invoke of the command 'RefreshThroughflowSetup' and return a result
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            var invoker = new RefreshThroughflowSetupInvoker();
            invoker.SetContainer(Container);
            return ((IQueryContext)context).InvokeAsync(RefreshThroughflowSetupInvoker.Name, invoker._args);
        }

        /// <summary>
        /// Synchronous blocking invoke of the command 'RefreshThroughflowSetup'
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var invoker = new RefreshThroughflowSetupInvoker();
            invoker.SetContainer(Container);
            ((IQueryContext)context).InvokeAsync(RefreshThroughflowSetupInvoker.Name, invoker._args).Wait();
        }

        /// <summary>
        /// Start creating arguments for the command 'RefreshThroughflowSetup'
        /// </summary>
        public static RefreshThroughflowSetupInvoker Create()
        {
            return new RefreshThroughflowSetupInvoker();
        }

        private ArgumentDictionary _args = new ArgumentDictionary();

		/// <summary>
        ///  Set argument 'Container', of type 'DataContainerReference'
        /// </summary>
        public RefreshThroughflowSetupInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        /// <summary>
        /// Synchronous blocking call of the command 'RefreshThroughflowSetup'
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(RefreshThroughflowSetupInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Asynchronous invoke of the command 'RefreshThroughflowSetup' and return a result
        /// </summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(RefreshThroughflowSetupInvoker.Name, _args);
        }
    }
}
