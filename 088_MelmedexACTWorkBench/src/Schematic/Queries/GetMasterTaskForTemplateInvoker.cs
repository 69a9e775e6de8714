using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Microsoft.Scripting.Hosting;
using System.CodeDom.Compiler;
 
namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
	[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
	public class GetMasterTaskForTemplateInvoker
	{
		private ArgumentDictionary _args = new ArgumentDictionary();

		public GetMasterTaskForTemplateInvoker()
		{
		}
	
        public static string Name = "GetMasterTaskForTemplate";

		public static Output<Object> InvokeAsync(IQueryContext context, DataReference Template)
		{
			GetMasterTaskForTemplateInvoker inv = new GetMasterTaskForTemplateInvoker();

			inv.SetTemplate(Template);

			Output<Object> TaskTemplate = new Output<Object>();
			inv.SetTaskTemplate(TaskTemplate);

			context.InvokeAsync(Name, inv._args);
			return TaskTemplate;
		}
		
		public static Object InvokeAndWait(IQueryContext context, DataReference Template)
		{
			GetMasterTaskForTemplateInvoker inv = new GetMasterTaskForTemplateInvoker();

			inv.SetTemplate(Template);

			Output<Object> TaskTemplate = new Output<Object>();
			inv.SetTaskTemplate(TaskTemplate);

			context.InvokeAsync(Name, inv._args).Wait();
			return TaskTemplate.Get();
		}

		public static GetMasterTaskForTemplateInvoker Create()
		{
			return new GetMasterTaskForTemplateInvoker();
		}

		public GetMasterTaskForTemplateInvoker SetTemplate(DataReference Template)
		{
			_args["Template"] = Template;
			return this;
		}

		public GetMasterTaskForTemplateInvoker SetTaskTemplate(Output<Object> TaskTemplate)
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
