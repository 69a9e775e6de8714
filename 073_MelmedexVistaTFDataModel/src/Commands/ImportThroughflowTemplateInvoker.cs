namespace Melmedex.VistaTF.DataModel.Commands
{
    using System;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;

	/// <summary>
	/// A command invoker based upon the following properties.
	/// DefinitionName: ImportThroughflowTemplate
	/// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ImportThroughflowTemplateInvoker
    {
		public static string Name = "ImportThroughflowTemplate";

        /// <summary>
        /// Asynchronous invoke of the command 'ImportThroughflowTemplate' and return a result
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, string FilePath, string TemplateType, string TemplateExt)
        {
            var invoker = new ImportThroughflowTemplateInvoker();
            invoker.SetContainer(Container);
            invoker.SetFilePath(FilePath);
            invoker.SetTemplateType(TemplateType);
            invoker.SetTemplateExt(TemplateExt);
            return ((IQueryContext)context).InvokeAsync(ImportThroughflowTemplateInvoker.Name, invoker._args);
        }

        /// <summary>
        /// Synchronous blocking invoke of the command 'ImportThroughflowTemplate'
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string FilePath, string TemplateType, string TemplateExt)
        {
            var invoker = new ImportThroughflowTemplateInvoker();
            invoker.SetContainer(Container);
            invoker.SetFilePath(FilePath);
            invoker.SetTemplateType(TemplateType);
            invoker.SetTemplateExt(TemplateExt);
            ((IQueryContext)context).InvokeAsync(ImportThroughflowTemplateInvoker.Name, invoker._args).Wait();
        }

        /// <summary>
        /// Start creating arguments for the command 'ImportThroughflowTemplate'
        /// </summary>
        public static ImportThroughflowTemplateInvoker Create()
        {
            return new ImportThroughflowTemplateInvoker();
        }

        private ArgumentDictionary _args = new ArgumentDictionary();

		/// <summary>
        ///  Set argument 'Container', of type 'DataContainerReference'
        /// </summary>
        public ImportThroughflowTemplateInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        /// <summary>
        ///  Set argument 'FilePath', of type 'String'
        /// </summary>
        public ImportThroughflowTemplateInvoker SetFilePath(string FilePath)
        {
            _args["FilePath"] = FilePath;
            return this;
        }

        /// <summary>
        ///  Set argument 'TemplateType', of type 'String'
        /// </summary>
        public ImportThroughflowTemplateInvoker SetTemplateType(string TemplateType)
        {
            _args["TemplateType"] = TemplateType;
            return this;
        }

        /// <summary>
        ///  Set argument 'TemplateExt', of type 'String'
        /// </summary>
        public ImportThroughflowTemplateInvoker SetTemplateExt(string TemplateExt)
        {
            _args["TemplateExt"] = TemplateExt;
            return this;
        }

        /// <summary>
        /// Synchronous blocking call of the command 'ImportThroughflowTemplate'
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(ImportThroughflowTemplateInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Asynchronous invoke of the command 'ImportThroughflowTemplate' and return a result
        /// </summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(ImportThroughflowTemplateInvoker.Name, _args);
        }
    }
}
