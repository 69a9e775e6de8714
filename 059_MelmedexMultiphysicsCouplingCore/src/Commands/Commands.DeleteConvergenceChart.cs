namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
	using System.CodeDom.Compiler;
	
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class DeleteConvergenceChartInvoker
	{
		public static string Name = "DeleteConvergenceChart";
		
		private ArgumentDictionary _args = new ArgumentDictionary();

		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Chart)
		{
			DeleteConvergenceChartInvoker invoker = new DeleteConvergenceChartInvoker();
			invoker.SetChart(Chart);
			return context.InvokeAsync(Name, invoker._args);
		}
		
		public static void InvokeAndWait(IProtectedContext context, DataReference Chart)
		{
			DeleteConvergenceChartInvoker invoker = new DeleteConvergenceChartInvoker();
			invoker.SetChart(Chart);
			context.InvokeAsync(Name, invoker._args).Wait();
		}	

		public static DeleteConvergenceChartInvoker Create()
		{
			return new DeleteConvergenceChartInvoker();
		}

		public DeleteConvergenceChartInvoker SetChart(DataReference Chart)
		{
			_args["Chart"] = Chart;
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
