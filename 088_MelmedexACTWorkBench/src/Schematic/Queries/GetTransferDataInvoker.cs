using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Microsoft.Scripting.Hosting;
using System.CodeDom.Compiler;
 
namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
	[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
	public class GetTransferDataInvoker
	{
		private ArgumentDictionary _args = new ArgumentDictionary();

		public GetTransferDataInvoker()
		{
		}
	
        public static string Name = "GetTransferData";

		public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
		{
			GetTransferDataInvoker inv = new GetTransferDataInvoker();

			inv.SetContainer(Container);

			Output<DataReference> TransferData = new Output<DataReference>();
			inv.SetTransferData(TransferData);

			context.InvokeAsync(Name, inv._args);
			return TransferData;
		}
		
		public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
		{
			GetTransferDataInvoker inv = new GetTransferDataInvoker();

			inv.SetContainer(Container);

			Output<DataReference> TransferData = new Output<DataReference>();
			inv.SetTransferData(TransferData);

			context.InvokeAsync(Name, inv._args).Wait();
			return TransferData.Get();
		}

		public static GetTransferDataInvoker Create()
		{
			return new GetTransferDataInvoker();
		}

		public GetTransferDataInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}

		public GetTransferDataInvoker SetTransferData(Output<DataReference> TransferData)
		{
			_args["TransferData"] = TransferData;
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
