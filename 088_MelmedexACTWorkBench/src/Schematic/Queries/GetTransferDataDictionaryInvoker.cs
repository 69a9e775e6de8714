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
	public class GetTransferDataDictionaryInvoker
	{
		private ArgumentDictionary _args = new ArgumentDictionary();

		public GetTransferDataDictionaryInvoker()
		{
		}
	
        public static string Name = "GetTransferDataDictionary";

		public static Output<Dictionary<string,Object>> InvokeAsync(IQueryContext context, DataReference TransferData)
		{
			GetTransferDataDictionaryInvoker inv = new GetTransferDataDictionaryInvoker();

			inv.SetTransferData(TransferData);

			Output<Dictionary<string,Object>> Value = new Output<Dictionary<string,Object>>();
			inv.SetValue(Value);

			context.InvokeAsync(Name, inv._args);
			return Value;
		}
		
		public static Dictionary<string,Object> InvokeAndWait(IQueryContext context, DataReference TransferData)
		{
			GetTransferDataDictionaryInvoker inv = new GetTransferDataDictionaryInvoker();

			inv.SetTransferData(TransferData);

			Output<Dictionary<string,Object>> Value = new Output<Dictionary<string,Object>>();
			inv.SetValue(Value);

			context.InvokeAsync(Name, inv._args).Wait();
			return Value.Get();
		}

		public static GetTransferDataDictionaryInvoker Create()
		{
			return new GetTransferDataDictionaryInvoker();
		}

		public GetTransferDataDictionaryInvoker SetTransferData(DataReference TransferData)
		{
			_args["TransferData"] = TransferData;
			return this;
		}

		public GetTransferDataDictionaryInvoker SetValue(Output<Dictionary<string,Object>> Value)
		{
			_args["Value"] = Value;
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
