namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
	using System.CodeDom.Compiler;
	
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class DeleteSolutionInformationInvoker
	{
		public static string Name = "DeleteSolutionInformation";
		
		private ArgumentDictionary _args = new ArgumentDictionary();

		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference SolutionInformation)
		{
			DeleteSolutionInformationInvoker invoker = new DeleteSolutionInformationInvoker();
			invoker.SetSolutionInformation(SolutionInformation);
			return context.InvokeAsync(Name, invoker._args);
		}
		
		public static void InvokeAndWait(IProtectedContext context, DataReference SolutionInformation)
		{
			DeleteSolutionInformationInvoker invoker = new DeleteSolutionInformationInvoker();
			invoker.SetSolutionInformation(SolutionInformation);
			context.InvokeAsync(Name, invoker._args).Wait();
		}	

		public static DeleteSolutionInformationInvoker Create()
		{
			return new DeleteSolutionInformationInvoker();
		}

		public DeleteSolutionInformationInvoker SetSolutionInformation(DataReference SolutionInformation)
		{
			_args["SolutionInformation"] = SolutionInformation;
			return this;
		}

		/// <summary>
		/// Invokes the command and waits until the command finishes execution.
		/// </summary>
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}
		
		/// <summary>
		/// Invokes the command asynchronously.
		/// </summary>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(Name, _args);
		}
	}
}
