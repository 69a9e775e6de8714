using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Microsoft.Scripting.Hosting;
using System.CodeDom.Compiler;
 
namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
	[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
	public class GetTaskOutputObjectsInvoker
	{
		private ArgumentDictionary _args = new ArgumentDictionary();

		public GetTaskOutputObjectsInvoker()
		{
		}
	
        public static string Name = "GetTaskOutputObjects";

		public static Output<DataReferenceSet> InvokeAsync(IQueryContext context, DataContainerReference Container)
		{
			GetTaskOutputObjectsInvoker inv = new GetTaskOutputObjectsInvoker();

			inv.SetContainer(Container);

			Output<DataReferenceSet> Entities = new Output<DataReferenceSet>();
			inv.SetEntities(Entities);

			context.InvokeAsync(Name, inv._args);
			return Entities;
		}
		
		public static DataReferenceSet InvokeAndWait(IQueryContext context, DataContainerReference Container)
		{
			GetTaskOutputObjectsInvoker inv = new GetTaskOutputObjectsInvoker();

			inv.SetContainer(Container);

			Output<DataReferenceSet> Entities = new Output<DataReferenceSet>();
			inv.SetEntities(Entities);

			context.InvokeAsync(Name, inv._args).Wait();
			return Entities.Get();
		}

		public static GetTaskOutputObjectsInvoker Create()
		{
			return new GetTaskOutputObjectsInvoker();
		}

		public GetTaskOutputObjectsInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}

		public GetTaskOutputObjectsInvoker SetEntities(Output<DataReferenceSet> Entities)
		{
			_args["Entities"] = Entities;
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
