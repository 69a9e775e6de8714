namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
	using System.CodeDom.Compiler;
	
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class DeleteChartVariableInvoker
	{
		public static string Name = "DeleteChartVariable";
		
		private ArgumentDictionary _args = new ArgumentDictionary();

		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference ChartVariable)
		{
			DeleteChartVariableInvoker invoker = new DeleteChartVariableInvoker();
			invoker.SetChartVariable(ChartVariable);
			return context.InvokeAsync(Name, invoker._args);
		}
		
		public static void InvokeAndWait(IProtectedContext context, DataReference ChartVariable)
		{
			DeleteChartVariableInvoker invoker = new DeleteChartVariableInvoker();
			invoker.SetChartVariable(ChartVariable);
			context.InvokeAsync(Name, invoker._args).Wait();
		}	

		public static DeleteChartVariableInvoker Create()
		{
			return new DeleteChartVariableInvoker();
		}

		public DeleteChartVariableInvoker SetChartVariable(DataReference ChartVariable)
		{
			_args["ChartVariable"] = ChartVariable;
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
