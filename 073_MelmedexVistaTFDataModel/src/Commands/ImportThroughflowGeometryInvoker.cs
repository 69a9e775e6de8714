namespace Melmedex.VistaTF.DataModel.Commands
{
    using System;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;

	/// <summary>
	/// A command invoker based upon the following properties.
	/// DefinitionName: ImportThroughflowGeometry
	/// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ImportThroughflowGeometryInvoker
    {
		public static string Name = "ImportThroughflowGeometry";

        /// <summary>
        /// Asynchronous invoke of the command 'ImportThroughflowGeometry' and return a result
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, string FilePath)
        {
            var invoker = new ImportThroughflowGeometryInvoker();
            invoker.SetContainer(Container);
            invoker.SetFilePath(FilePath);
            return ((IQueryContext)context).InvokeAsync(ImportThroughflowGeometryInvoker.Name, invoker._args);
        }

        /// <summary>
        /// Synchronous blocking invoke of the command 'ImportThroughflowGeometry'
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string FilePath)
        {
            var invoker = new ImportThroughflowGeometryInvoker();
            invoker.SetContainer(Container);
            invoker.SetFilePath(FilePath);
            ((IQueryContext)context).InvokeAsync(ImportThroughflowGeometryInvoker.Name, invoker._args).Wait();
        }

        /// <summary>
        /// Start creating arguments for the command 'ImportThroughflowGeometry'
        /// </summary>
        public static ImportThroughflowGeometryInvoker Create()
        {
            return new ImportThroughflowGeometryInvoker();
        }

        private ArgumentDictionary _args = new ArgumentDictionary();

		/// <summary>
        ///  Set argument 'Container', of type 'DataContainerReference'
        /// </summary>
        public ImportThroughflowGeometryInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        /// <summary>
        ///  Set argument 'FilePath', of type 'String'
        /// </summary>
        public ImportThroughflowGeometryInvoker SetFilePath(string FilePath)
        {
            _args["FilePath"] = FilePath;
            return this;
        }

        /// <summary>
        /// Synchronous blocking call of the command 'ImportThroughflowGeometry'
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(ImportThroughflowGeometryInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Asynchronous invoke of the command 'ImportThroughflowGeometry' and return a result
        /// </summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(ImportThroughflowGeometryInvoker.Name, _args);
        }
    }
}
