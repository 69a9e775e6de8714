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
	public class GetOutputDataInvoker
	{
		private ArgumentDictionary _args = new ArgumentDictionary();

		public GetOutputDataInvoker()
		{
		}
	
        public static string Name = "GetOutputData";

		public static Output<Dictionary<string,List<Object>>> InvokeAsync(IQueryContext context, DataContainerReference Container)
		{
			GetOutputDataInvoker inv = new GetOutputDataInvoker();

			inv.SetContainer(Container);

			Output<Dictionary<string,List<Object>>> Data = new Output<Dictionary<string,List<Object>>>();
			inv.SetData(Data);

			context.InvokeAsync(Name, inv._args);
			return Data;
		}
		
		public static Dictionary<string,List<Object>> InvokeAndWait(IQueryContext context, DataContainerReference Container)
		{
			GetOutputDataInvoker inv = new GetOutputDataInvoker();

			inv.SetContainer(Container);

			Output<Dictionary<string,List<Object>>> Data = new Output<Dictionary<string,List<Object>>>();
			inv.SetData(Data);

			context.InvokeAsync(Name, inv._args).Wait();
			return Data.Get();
		}

		public static GetOutputDataInvoker Create()
		{
			return new GetOutputDataInvoker();
		}

		public GetOutputDataInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}

		public GetOutputDataInvoker SetData(Output<Dictionary<string,List<Object>>> Data)
		{
			_args["Data"] = Data;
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
