namespace Melmedex.VistaTF.DataModel.Commands
{
    using System;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;

	/// <summary>
	/// A command invoker based upon the following properties.
	/// DefinitionName: ImportCustomRealGas
	/// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ImportCustomRealGasInvoker
    {
		public static string Name = "ImportCustomRealGas";

        /// <summary>
        /// Asynchronous invoke of the command 'ImportCustomRealGas' and return a result
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, string FilePath)
        {
            var invoker = new ImportCustomRealGasInvoker();
            invoker.SetContainer(Container);
            invoker.SetFilePath(FilePath);
            return ((IQueryContext)context).InvokeAsync(ImportCustomRealGasInvoker.Name, invoker._args);
        }

        /// <summary>
        /// Synchronous blocking invoke of the command 'ImportCustomRealGas'
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string FilePath)
        {
            var invoker = new ImportCustomRealGasInvoker();
            invoker.SetContainer(Container);
            invoker.SetFilePath(FilePath);
            ((IQueryContext)context).InvokeAsync(ImportCustomRealGasInvoker.Name, invoker._args).Wait();
        }

        /// <summary>
        /// Start creating arguments for the command 'ImportCustomRealGas'
        /// </summary>
        public static ImportCustomRealGasInvoker Create()
        {
            return new ImportCustomRealGasInvoker();
        }

        private ArgumentDictionary _args = new ArgumentDictionary();

		/// <summary>
        ///  Set argument 'Container', of type 'DataContainerReference'
        /// </summary>
        public ImportCustomRealGasInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        /// <summary>
        ///  Set argument 'FilePath', of type 'String'
        /// </summary>
        public ImportCustomRealGasInvoker SetFilePath(string FilePath)
        {
            _args["FilePath"] = FilePath;
            return this;
        }

        /// <summary>
        /// Synchronous blocking call of the command 'ImportCustomRealGas'
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(ImportCustomRealGasInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Asynchronous invoke of the command 'ImportCustomRealGas' and return a result
        /// </summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(ImportCustomRealGasInvoker.Name, _args);
        }
    }
}
