using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Microsoft.Scripting.Hosting;
using System.CodeDom.Compiler;
 
namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
	[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
	public class GetTaskForComponentContainerInvoker
	{
		private ArgumentDictionary _args = new ArgumentDictionary();

		public GetTaskForComponentContainerInvoker()
		{
		}
	
        public static string Name = "GetTaskForComponentContainer";

		public static Output<Object> InvokeAsync(IQueryContext context, DataContainerReference Container)
		{
			GetTaskForComponentContainerInvoker inv = new GetTaskForComponentContainerInvoker();

			inv.SetContainer(Container);

			Output<Object> Task = new Output<Object>();
			inv.SetTask(Task);

			context.InvokeAsync(Name, inv._args);
			return Task;
		}
		
		public static Object InvokeAndWait(IQueryContext context, DataContainerReference Container)
		{
			GetTaskForComponentContainerInvoker inv = new GetTaskForComponentContainerInvoker();

			inv.SetContainer(Container);

			Output<Object> Task = new Output<Object>();
			inv.SetTask(Task);

			context.InvokeAsync(Name, inv._args).Wait();
			return Task.Get();
		}

		public static GetTaskForComponentContainerInvoker Create()
		{
			return new GetTaskForComponentContainerInvoker();
		}

		public GetTaskForComponentContainerInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}

		public GetTaskForComponentContainerInvoker SetTask(Output<Object> Task)
		{
			_args["Task"] = Task;
			return this;
		}

		public void InvokeAndWait(IQueryContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}

		public CommandAsyncResult InvokeAsync(IQueryContext context)
		{
			CommandAsyncResult asyncResult = context.InvokeAsync(Name, _args);
			return asyncResult;
		}


	}
}
