namespace Melmedex.VistaTF.DataModel.Commands
{
    using System;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;

	/// <summary>
	/// A command invoker based upon the following properties.
	/// DefinitionName: ImportThroughflowCorrelationsTemplate
	/// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ImportThroughflowCorrelationsTemplateInvoker
    {
		public static string Name = "ImportThroughflowCorrelationsTemplate";

        /// <summary>
        /// Asynchronous invoke of the command 'ImportThroughflowCorrelationsTemplate' and return a result
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, string FilePath)
        {
            var invoker = new ImportThroughflowCorrelationsTemplateInvoker();
            invoker.SetContainer(Container);
            invoker.SetFilePath(FilePath);
            return ((IQueryContext)context).InvokeAsync(ImportThroughflowCorrelationsTemplateInvoker.Name, invoker._args);
        }

        /// <summary>
        /// Synchronous blocking invoke of the command 'ImportThroughflowCorrelationsTemplate'
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string FilePath)
        {
            var invoker = new ImportThroughflowCorrelationsTemplateInvoker();
            invoker.SetContainer(Container);
            invoker.SetFilePath(FilePath);
            ((IQueryContext)context).InvokeAsync(ImportThroughflowCorrelationsTemplateInvoker.Name, invoker._args).Wait();
        }

        /// <summary>
        /// Start creating arguments for the command 'ImportThroughflowCorrelationsTemplate'
        /// </summary>
        public static ImportThroughflowCorrelationsTemplateInvoker Create()
        {
            return new ImportThroughflowCorrelationsTemplateInvoker();
        }

        private ArgumentDictionary _args = new ArgumentDictionary();

		/// <summary>
        ///  Set argument 'Container', of type 'DataContainerReference'
        /// </summary>
        public ImportThroughflowCorrelationsTemplateInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        /// <summary>
        ///  Set argument 'FilePath', of type 'String'
        /// </summary>
        public ImportThroughflowCorrelationsTemplateInvoker SetFilePath(string FilePath)
        {
            _args["FilePath"] = FilePath;
            return this;
        }

        /// <summary>
        /// Synchronous blocking call of the command 'ImportThroughflowCorrelationsTemplate'
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(ImportThroughflowCorrelationsTemplateInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Asynchronous invoke of the command 'ImportThroughflowCorrelationsTemplate' and return a result
        /// </summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(ImportThroughflowCorrelationsTemplateInvoker.Name, _args);
        }
    }
}
