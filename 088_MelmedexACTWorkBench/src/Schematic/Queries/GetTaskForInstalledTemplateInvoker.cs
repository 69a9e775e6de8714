using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Microsoft.Scripting.Hosting;
using System.CodeDom.Compiler;
 
namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
	[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
	public class GetTaskForInstalledTemplateInvoker
	{
		private ArgumentDictionary _args = new ArgumentDictionary();

		public GetTaskForInstalledTemplateInvoker()
		{
		}
	
        public static string Name = "GetTaskForInstalledTemplate";

		public static Output<Object> InvokeAsync(IQueryContext context, Object Extension, DataReference ComponentTemplate)
		{
			GetTaskForInstalledTemplateInvoker inv = new GetTaskForInstalledTemplateInvoker();

			inv.SetExtension(Extension);
			inv.SetComponentTemplate(ComponentTemplate);

			Output<Object> TaskTemplate = new Output<Object>();
			inv.SetTaskTemplate(TaskTemplate);

			context.InvokeAsync(Name, inv._args);
			return TaskTemplate;
		}
		
		public static Object InvokeAndWait(IQueryContext context, Object Extension, DataReference ComponentTemplate)
		{
			GetTaskForInstalledTemplateInvoker inv = new GetTaskForInstalledTemplateInvoker();

			inv.SetExtension(Extension);
			inv.SetComponentTemplate(ComponentTemplate);

			Output<Object> TaskTemplate = new Output<Object>();
			inv.SetTaskTemplate(TaskTemplate);

			context.InvokeAsync(Name, inv._args).Wait();
			return TaskTemplate.Get();
		}

		public static GetTaskForInstalledTemplateInvoker Create()
		{
			return new GetTaskForInstalledTemplateInvoker();
		}

		public GetTaskForInstalledTemplateInvoker SetExtension(Object Extension)
		{
			_args["Extension"] = Extension;
			return this;
		}

		public GetTaskForInstalledTemplateInvoker SetComponentTemplate(DataReference ComponentTemplate)
		{
			_args["ComponentTemplate"] = ComponentTemplate;
			return this;
		}

		public GetTaskForInstalledTemplateInvoker SetTaskTemplate(Output<Object> TaskTemplate)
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
