using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Microsoft.Scripting.Hosting;
using System.CodeDom.Compiler;
 
namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
	[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
	public class GetTargetTasksInvoker
	{
		private ArgumentDictionary _args = new ArgumentDictionary();

		public GetTargetTasksInvoker()
		{
		}
	
        public static string Name = "GetTargetTasks";

		public static Output<List<Object>> InvokeAsync(IQueryContext context, Object Task)
		{
			GetTargetTasksInvoker inv = new GetTargetTasksInvoker();

			inv.SetTask(Task);

			Output<List<Object>> Targets = new Output<List<Object>>();
			inv.SetTargets(Targets);

			context.InvokeAsync(Name, inv._args);
			return Targets;
		}
		
		public static List<Object> InvokeAndWait(IQueryContext context, Object Task)
		{
			GetTargetTasksInvoker inv = new GetTargetTasksInvoker();

			inv.SetTask(Task);

			Output<List<Object>> Targets = new Output<List<Object>>();
			inv.SetTargets(Targets);

			context.InvokeAsync(Name, inv._args).Wait();
			return Targets.Get();
		}

		public static GetTargetTasksInvoker Create()
		{
			return new GetTargetTasksInvoker();
		}

		public GetTargetTasksInvoker SetTask(Object Task)
		{
			_args["Task"] = Task;
			return this;
		}

		public GetTargetTasksInvoker SetTargets(Output<List<Object>> Targets)
		{
			_args["Targets"] = Targets;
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
