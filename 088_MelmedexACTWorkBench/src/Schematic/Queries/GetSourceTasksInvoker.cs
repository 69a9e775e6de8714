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
	public class GetSourceTasksInvoker
	{
		private ArgumentDictionary _args = new ArgumentDictionary();

		public GetSourceTasksInvoker()
		{
		}
	
        public static string Name = "GetSourceTasks";

		public static Output<List<Object>> InvokeAsync(IQueryContext context, Object Task)
		{
			GetSourceTasksInvoker inv = new GetSourceTasksInvoker();

			inv.SetTask(Task);

			Output<List<Object>> Sources = new Output<List<Object>>();
			inv.SetSources(Sources);

			context.InvokeAsync(Name, inv._args);
			return Sources;
		}
		
		public static List<Object> InvokeAndWait(IQueryContext context, Object Task)
		{
			GetSourceTasksInvoker inv = new GetSourceTasksInvoker();

			inv.SetTask(Task);

			Output<List<Object>> Sources = new Output<List<Object>>();
			inv.SetSources(Sources);

			context.InvokeAsync(Name, inv._args).Wait();
			return Sources.Get();
		}

		public static GetSourceTasksInvoker Create()
		{
			return new GetSourceTasksInvoker();
		}

		public GetSourceTasksInvoker SetTask(Object Task)
		{
			_args["Task"] = Task;
			return this;
		}

		public GetSourceTasksInvoker SetSources(Output<List<Object>> Sources)
		{
			_args["Sources"] = Sources;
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
