namespace Melmedex.VistaTF.DataModel.Commands
{
    using System;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;

	/// <summary>
	/// A command invoker based upon the following properties.
	/// DefinitionName: CreateThroughflowSolution
	/// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateThroughflowSolutionInvoker
    {
		public static string Name = "CreateThroughflowSolution";

        /// <summary>
        /// Asynchronous invoke of the command 'CreateThroughflowSolution' and return a result
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string Name, Output<DataContainerReference> CreatedContainer)
        {
            var invoker = new CreateThroughflowSolutionInvoker();
            invoker.SetName(Name);
            invoker.SetCreatedContainer(CreatedContainer);
            return ((IQueryContext)context).InvokeAsync(CreateThroughflowSolutionInvoker.Name, invoker._args);
        }

        /// <summary>
        /// Synchronous blocking invoke of the command 'CreateThroughflowSolution'
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, string Name, Output<DataContainerReference> CreatedContainer)
        {
            var invoker = new CreateThroughflowSolutionInvoker();
            invoker.SetName(Name);
            invoker.SetCreatedContainer(CreatedContainer);
            ((IQueryContext)context).InvokeAsync(CreateThroughflowSolutionInvoker.Name, invoker._args).Wait();
        }

        /// <summary>
        /// Start creating arguments for the command 'CreateThroughflowSolution'
        /// </summary>
        public static CreateThroughflowSolutionInvoker Create()
        {
            return new CreateThroughflowSolutionInvoker();
        }

        private ArgumentDictionary _args = new ArgumentDictionary();

		/// <summary>
        ///  Set argument 'Name', of type 'String'
        /// </summary>
        public CreateThroughflowSolutionInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }

        /// <summary>
        ///  Set argument 'CreatedContainer', of type 'DataContainerReference'
        /// </summary>
        public CreateThroughflowSolutionInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
        {
            _args["CreatedContainer"] = CreatedContainer;
            return this;
        }

        /// <summary>
        /// Synchronous blocking call of the command 'CreateThroughflowSolution'
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(CreateThroughflowSolutionInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Asynchronous invoke of the command 'CreateThroughflowSolution' and return a result
        /// </summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(CreateThroughflowSolutionInvoker.Name, _args);
        }
    }
}
