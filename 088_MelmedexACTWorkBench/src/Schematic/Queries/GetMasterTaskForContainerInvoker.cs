using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Microsoft.Scripting.Hosting;
using System.CodeDom.Compiler;
 
namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
	[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
	public class GetMasterTaskForContainerInvoker
	{
		private ArgumentDictionary _args = new ArgumentDictionary();

		public GetMasterTaskForContainerInvoker()
		{
		}
	
        public static string Name = "GetMasterTaskForContainer";

		public static Output<Object> InvokeAsync(IQueryContext context, DataContainerReference Container)
		{
			GetMasterTaskForContainerInvoker inv = new GetMasterTaskForContainerInvoker();

			inv.SetContainer(Container);

			Output<Object> TaskTemplate = new Output<Object>();
			inv.SetTaskTemplate(TaskTemplate);

			context.InvokeAsync(Name, inv._args);
			return TaskTemplate;
		}
		
		public static Object InvokeAndWait(IQueryContext context, DataContainerReference Container)
		{
			GetMasterTaskForContainerInvoker inv = new GetMasterTaskForContainerInvoker();

			inv.SetContainer(Container);

			Output<Object> TaskTemplate = new Output<Object>();
			inv.SetTaskTemplate(TaskTemplate);

			context.InvokeAsync(Name, inv._args).Wait();
			return TaskTemplate.Get();
		}

		public static GetMasterTaskForContainerInvoker Create()
		{
			return new GetMasterTaskForContainerInvoker();
		}

		public GetMasterTaskForContainerInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}

		public GetMasterTaskForContainerInvoker SetTaskTemplate(Output<Object> TaskTemplate)
		{
			_args["TaskTemplate"] = TaskTemplate;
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
